/*
 * Drives the lobby tower view at 186 units per floor. TowerManager tweens a slot root to a target
 * floor, keeps pooled TowerSlot objects filled for floors around the visible one, and toggles a
 * tower effect. TowerCloudManager watches the same root each frame and shifts cloud slots by its
 * change in height. Floor moves are requested through SetTargetFloor or SetNextFloor, started from
 * Update as the UpFloor coroutine, and reported back to the tower window when done.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

/// <summary>
/// The root is found by ID in InitGUI, and until that runs Update does nothing.
/// </summary>
public class TowerCloudManager : MonoBehaviour
{
    public Transform m_trTowerSlotRoot;

    float m_fTowerSlotRootY = 0.0f;

    public bool m_InitGUI = false;
    
    [HideInInspector]
    public List<CloudSlot> m_CloudSlots = new List<CloudSlot>();
    
    void Start ()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so clouds hidden by AddFloorMovement
        // stay in the list.
        CloudSlot[] arrCloudSlot = Resources.FindObjectsOfTypeAll(typeof(CloudSlot)) as CloudSlot[];

        for (int i = 0; i < arrCloudSlot.Length; ++i)
        {
            m_CloudSlots.Add(arrCloudSlot[i]);
        }
    }

    public void InitGUI()
    {
        if (m_InitGUI) return;
        m_InitGUI = true;

        // TowerWindowManager의 TOWER_MAKE_ROOT 고정을 고려해서 여기도 고정시킴.
        m_trTowerSlotRoot = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_SLOTROOT);       
    }

    /// <summary>
    /// OffsetY is the root's current height, and the -200 threshold picks between moving every
    /// cloud and moving only the shallow ones.
    /// </summary>
    public void AddFloorMovement(float _fFloorMovement, float OffsetY)
    {
        // 리셋하는 부분
        if (OffsetY < -200.0f )
        {
            for (int i = 0; i < m_CloudSlots.Count; ++i)
            {
                m_CloudSlots[i].AddFloorMovement(_fFloorMovement);

                // Reactivates clouds hidden by the other branch once the root drops below -200.
                if (m_CloudSlots[i].gameObject.activeSelf == false)
                    m_CloudSlots[i].gameObject.SetActive(true);
            }
        }
        else // 평소에는 지정된 클라우드만 뺐다 껐다 해~~
        {
            for (int i = 0; i < m_CloudSlots.Count; ++i)
            {
                // Clouds with depth 0.3 or more are hidden instead of moved while the root sits at
                // or above -200.
                if (m_CloudSlots[i].m_fCloudDepth < 0.3f)
                {
                    m_CloudSlots[i].AddFloorMovement(_fFloorMovement);
                }
                else
                {
                    if (m_CloudSlots[i].gameObject.activeSelf == true)
                        m_CloudSlots[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void Update()
    {
        if (m_trTowerSlotRoot == null) return;

        // 프레임간 차이가 없으면 바뀐 녀석이 없음
        if (m_trTowerSlotRoot.localPosition.y != m_fTowerSlotRootY )
        {
            // Example: the root moving from -100 to -150 gives a delta of -50, which each cloud
            // scales by its own depth.
            float fDelta = m_trTowerSlotRoot.localPosition.y - m_fTowerSlotRootY;

            AddFloorMovement(fDelta, m_trTowerSlotRoot.localPosition.y);

            m_fTowerSlotRootY = m_trTowerSlotRoot.localPosition.y;
        }
    }
}

public class TowerManager : MonoBehaviour
{
    public enum TOWER_STATE { VIEW }

    public Transform    m_trTowerSlotRoot;

    public GameObject[] m_TowerSlotPrefabs;

    public TowerSlot    m_CurSeletedTowerSlot;

    float               m_fViewPos;

    int                 m_TowerSlotCnt = 0;

    float               m_LastCreatetrParentTowerSlot_LocalY = 0;

    public bool         m_Init = false;

    float               m_fTouchMoveDistance;

    public int          m_CurFloor = 0;

    private int         m_TargetFloor = 0;

    private bool        m_isFloorMoving = false;

    bool                m_isStartUp = false;

    [HideInInspector]
    public List<TowerSlot> m_TowerSlots = new List<TowerSlot>();

    int                 m_UpFloorCnt = 5;
    int                 m_DownFloorCnt = 5;

    public float        m_TowerMoveSlowTime = 0.5f;
    
    /// <summary>
    /// Requests are dropped while a move is running, and Update starts the move once the target
    /// differs from the current floor.
    /// </summary>
    public void SetTargetFloor(int _FloorIndex)
    {
        if (!m_isFloorMoving)
        {
            m_TargetFloor = _FloorIndex;
        }
    }

    public void SetNextFloor()
    {
        if (!m_isFloorMoving)
            m_TargetFloor++;
    }

    /// <summary>
    /// Each slot whose table has the star-cost flag set gets the flag cleared and an unlock action
    /// numbered by the order found: 0, 1, 2 and so on.
    /// </summary>
    public void UnLockCurFloor()
    {
        int InfoIndex = 0;
        for (int i = 0; i < m_TowerSlots.Count; ++i)
        {
            if (m_TowerSlots[i].m_pSST != null && m_TowerSlots[i].m_pSST.m_StarCostUpdate)
            {
                m_TowerSlots[i].m_pSST.m_StarCostUpdate = false;
                m_TowerSlots[i].UnlockAction(InfoIndex);

                InfoIndex++;
            }
        }
    }

    public bool isExistUnLockTower() {
        for (int i = 0; i < m_TowerSlots.Count; ++i)
        {
            if (m_TowerSlots[i].m_pSST != null && m_TowerSlots[i].m_pSST.m_StarCostUpdate)
            {
                return true;
            }
        }
        return false;
    }

    public TowerSlot GetCurFloorSlot()
    {
        return m_CurSeletedTowerSlot;
    }

    public int GetCurFloor()
    {
        return m_CurFloor;
    }

    void Start ()
    {
        InitIndex();
    }

    void InitIndex()
    {
        m_TowerSlotCnt = 0;

        m_LastCreatetrParentTowerSlot_LocalY = 0;

        // UpdateUsedTowerSlot reads this root every frame, so it must be found here first.
        m_trTowerSlotRoot = NGUI_IDManager.FindInID<Transform>(IDList.TOWER_SLOTROOT);

        m_Init = true;
    }

    IEnumerator UpFloor()
    {
        m_isFloorMoving = true;

        Hashtable hash = new Hashtable();
        // Floor n sits at root height -(n - 1) * 186, so floor 5 moves the root to y -744 and
        // floor -2 moves it to y 558.
        float fNextPosY = m_TargetFloor * 186.0f - 186.0f;
        // The move takes 0.035 s per floor crossed, with a minimum of 0.5 s: 20 floors take 0.7 s,
        // while 3 floors take 0.5 s.
        float fFloorMoveTime = Mathf.Max( Mathf.Abs( m_CurFloor - m_TargetFloor) * 0.035f , 0.5f);

        print(fNextPosY + "   " + fFloorMoveTime);
        hash.Add("position",
            new Vector3(0.0f, -fNextPosY, 0.0f));
        hash.Add("time", fFloorMoveTime);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.easeInOutQuad);

        hash.Add("onComplete", "TowerMoveEndEvent");
        hash.Add("oncompletetarget", Main.m_TowerWindowManager.gameObject);

        iTween.MoveTo(m_trTowerSlotRoot.gameObject, hash);

        // Waits the tween's own duration before committing the floor, and m_isFloorMoving stays
        // true until then so new requests are ignored.
        yield return new WaitForSeconds(fFloorMoveTime);
        
        Main.m_TowerWindowManager.SetCurFocusFloorIndex(m_TargetFloor);

        m_CurFloor = m_TargetFloor;

        m_isFloorMoving = false;

        Main.m_TowerWindowManager.MoveFloorEndEvent();

        yield return null;
    }

    /// <summary>
    /// Reuses the first disabled slot. Only when none is free is a new one built from the first
    /// prefab under the root and added to the pool.
    /// </summary>
    TowerSlot GetEmptyTowerSlot(int _TowerSlotType)
    {
        for (int i = 0; i < m_TowerSlots.Count; ++i)
        {
            if (m_TowerSlots[i].m_Enable == false)
            {
                m_TowerSlots[i].Enable();

                return (m_TowerSlots[i]);
            }
        }

        GameObject pNewTowerSlotObj = NGUITools.AddChild(m_trTowerSlotRoot.gameObject, m_TowerSlotPrefabs[0]);

        TowerSlot pTS = pNewTowerSlotObj.GetComponent<TowerSlot>();
        pTS.Enable();
        m_TowerSlots.Add(pTS);
        return (pTS);
    }

    void CreateNextTowerSlot(int _FloorNum)
    {
        TowerSlot pEmptyTowerSlot = GetEmptyTowerSlot(0);
        pEmptyTowerSlot.SetData(_FloorNum);
    }

    void Update()
    {
        if (Main.m_Lobby.GetState() != LOBBYSTATE.LOBBY)
            return;
        

        m_fTouchMoveDistance = Mathf.Lerp(m_fTouchMoveDistance, 0.0f, 0.4f);

        if (m_CurFloor != m_TargetFloor)
        {
            if (!m_isFloorMoving)
                StartCoroutine("UpFloor");
                        
        }

        UpdateUsedTowerSlot();
    }

    void UpdateUsedTowerSlot()
    {
        int CurBottomFloorSlotNum;
        TowerSlot pTS;
        int i;

        {
            Vector3 vSlotRootPos = m_trTowerSlotRoot.localPosition;

            // The cast truncates: root y -744 gives floor 4, and any y between -185 and 185 gives
            // 0.
            CurBottomFloorSlotNum = (int)((vSlotRootPos.y * -1.0f) / 186.0f);

            // With 5 floors each way, floor 4 keeps slots for floors -1 through 9.
            for (i = CurBottomFloorSlotNum - m_DownFloorCnt; i <= CurBottomFloorSlotNum + m_UpFloorCnt; ++i)
            {
                // Matches on floor number alone, so a slot already holding that number is not
                // created again.
                if (m_TowerSlots.Find(_rdm => _rdm.m_FloorNum == i) == null)
                {
                    CreateNextTowerSlot(i);
                }
            }
        }

        for (i = 0; i < m_TowerSlots.Count; ++i)
        {
            if (m_TowerSlots[i].m_FloorNum > CurBottomFloorSlotNum + m_UpFloorCnt ||
       m_TowerSlots[i].m_FloorNum < CurBottomFloorSlotNum - m_DownFloorCnt)
            {
                m_TowerSlots[i].Disable();
            }
        }

        // m_isStartUp latches once the tower has been at floor -2 or below, and it is not cleared
        // here.
        if (m_CurFloor <= -2)
        {
            m_isStartUp = true;
        }

        // Above floor -2 the effect root is shown only after that latch, and at or below -2 it is
        // hidden.
        if (m_CurFloor > -2)
        {
            if (m_isStartUp && Main.m_TowerWindowManager.m_BitEffectRootObj.activeSelf == false)
                Main.m_TowerWindowManager.m_BitEffectRootObj.SetActive(true);
        }
        else
        {
            if (Main.m_TowerWindowManager.m_BitEffectRootObj.activeSelf == true)
                Main.m_TowerWindowManager.m_BitEffectRootObj.SetActive(false);
        }
    }
}
