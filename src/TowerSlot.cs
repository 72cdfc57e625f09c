/*
 * Displays one floor of a vertically stacked tower. SetData looks up the floor's stage table and
 * friend list, places the slot by floor number, and picks the tower, lock, clear-grade and
 * friend-face visuals. Enable prepares the slot and creates the friend face texture that SetData
 * writes to, while Disable clears the stored table so clicks stop opening the stage intro.
 * UnlockAction restarts the tower-up animation and runs the UnLockEvent coroutine, which plays an
 * effect, redraws the slot through SetData and then moves the tower manager's target floor.
 * ClickTower opens the stage intro for this slot's table when the tower window is idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TowerSlot : MonoBehaviour {
    public FxmTestSingleMainDirectInput m_EffectsRoot;
    public GameObject m_HideRootObj;

    public UISprite m_LockSprite;
    public UISprite m_ClearGradeSprite;

    public UILabel m_FloorNumLabel;

    [HideInInspector]
    public bool m_Enable = false;

    public float m_Distance;

    /// <summary>
    /// Floor last passed to SetData; UnLockEvent reuses it to redraw the same floor once it is
    /// unlocked.
    /// </summary>
    public int m_FloorNum;

    /// <summary>
    /// Stage table set by SetData when its lookup succeeds; Enable and Disable clear it, and
    /// ClickTower opens nothing while it is null.
    /// </summary>
    public StageStateTable m_pSST = null;

    public UISprite m_TowerimageSprite;

    public GameObject m_FriendFaceRoot;
    public GameObject m_FriendFaceObj;
    public UITexture m_FriendFaceTexture;
    /// <summary>
    /// Friends found for the current floor by SetData; only the first entry is ever displayed.
    /// </summary>
    public List<FriendData>           m_FriendData = new List<FriendData>();

	/// <summary>
	/// Restarted by UnlockAction with a loop delay that grows with the count it is given.
	/// </summary>
	public UISpriteAnimation2 m_TowerUpAnimation;

    void Start() {
	}
	
    public void Enable()
    {
        m_Enable = true;
        m_Distance = 0.0f;
        m_pSST = null;

        // The texture is created only once, and later Enable calls keep it. SetData writes friend
        // faces into it, so a slot without an assigned texture needs Enable before SetData can
        // show a friend.
        if (m_FriendFaceTexture == null)
        {
            m_FriendFaceTexture = m_FriendFaceObj.gameObject.AddComponent<UITexture>();

            if (m_FriendFaceTexture != null)
            {
                m_FriendFaceTexture.depth = 2;
                m_FriendFaceTexture.SetDimensions(100, 100);
            }
        }
    }

    public void Disable()
    {
        // Clearing the table stops ClickTower from opening the intro for this slot.
        m_pSST = null;
        m_Enable = false;
    }

    public void UnlockAction(int _iTowerUpDelayTimeCnt)
    {
        m_TowerUpAnimation.Reset();
        // The delay grows with the count, e.g. a count of 3 gives 6.0, and the remaining delay
        // starts at the full value so the countdown begins there.
        m_TowerUpAnimation.m_LoopDelay = _iTowerUpDelayTimeCnt * 2.0f;
        m_TowerUpAnimation.m_LeftLoopDelayime = m_TowerUpAnimation.m_LoopDelay;
        // The coroutine is started by name, so renaming UnLockEvent breaks this call without a
        // compile error.
        StartCoroutine("UnLockEvent");
    }

    IEnumerator UnLockEvent()
    {
        yield return new WaitForSeconds(1.0f);  //  약간의 시간 텀.

        m_EffectsRoot.CreateEffect(0);        // 폭죽 연출.

        // Running SetData again on the same floor reloads the stage table, so a floor whose star
        // cost is now non-zero swaps the lock for its clear grade.
        SetData(m_FloorNum); // 자물쇠 지우기.

        yield return new WaitForSeconds(1.0f);  //  약간의 시간 텀.

        StageStateTable pCurSST = Main.m_Stage.GetCurStageTable();

        // The new target is one past the smaller of the current stage's floor and the last cleared
        // index: current floor 5 with last clear 3 gives 4, and current floor 2 with last clear 3
        // gives 3.
        if (pCurSST.m_Floor >= Main.m_UserData.m_LastClearStageIndex) {
            Main.m_TowerManager.SetTargetFloor(Main.m_UserData.m_LastClearStageIndex + 1);
        } else {
            Main.m_TowerManager.SetTargetFloor(pCurSST.m_Floor + 1);
        }        
        print ("SetTargetFloor "+(pCurSST.m_Floor + 1));

        yield return null;
    }

    public void SetData(int _iFloorIndex) {

        //  층에 맞는 친구 데이터 집어넣기
        m_FriendData = Main.m_FriendListManager.FindFriendThisFloor(_iFloorIndex);

        // A friend face is shown only for floors above 0, and only when the first friend on the
        // floor is not the logged-in user; a friend without an image still shows the root with an
        // empty texture.
        if (m_FriendData.Count > 0 && _iFloorIndex > 0)
        {
            //  내 정보는 빼내기...
            if (m_FriendData[0].m_UserID != Main.m_LoginWindow.m_FacebookID)
            {
                if (m_FriendData[0].m_UserFaceImage != null)
                {
                    m_FriendFaceTexture.mainTexture = m_FriendData[0].m_UserFaceImage;
                }
                else
                {
                    m_FriendFaceTexture.mainTexture = null;
                }

                m_FriendFaceRoot.SetActive(true);
            }
            else
            {
                m_FriendFaceRoot.SetActive(false);
            }
        }
        else
        {
            m_FriendFaceRoot.SetActive(false);            
        }

        // Each floor sits 186 units above the one below it, e.g. floor 3 is placed at y = 558.
        Vector3 pos = new Vector3(0, _iFloorIndex * 186, 0);
        this.gameObject.transform.localPosition = pos;
        
        m_FloorNum = _iFloorIndex;
        m_FloorNumLabel.text = string.Format("{0}", _iFloorIndex);

        StageStateTable pSST = Main.m_GameTableManager.Find_SST_Table(_iFloorIndex);

        if (pSST != null) {

            string strOff = string.Format("towerslot setdata {0} {1}", m_FloorNum, pSST.m_Floor);

            m_pSST = pSST;
            // A star cost of zero shows the lock. Any other cost picks the clear sprite, e.g. a
            // cost of 2 gives worldmap_clear02.
            if (pSST.m_StarCost == 0) {
                m_ClearGradeSprite.gameObject.SetActive(false);
                m_LockSprite.gameObject.SetActive(true);
            } else {
                m_ClearGradeSprite.spriteName = string.Format("worldmap_clear0{0}", pSST.m_StarCost);
                m_ClearGradeSprite.gameObject.SetActive(true);
                m_LockSprite.gameObject.SetActive(false);
            }
        }

        // The tower image stays 1 when no table is found or when the map index is not listed in
        // the switch.
        int iIndex = 1;
        
        if( pSST != null ) {

            switch( pSST.m_MapIndex ){
                case 0:
                    iIndex = 1;
                    break;
                case 1:
                    iIndex = 2;
                    break;
                case 2:
                    iIndex = 3;
                    break;
                case 3:
                    iIndex = 4;
                    break;
                case 5:
                    iIndex = 4;
                    break;
                case 6:
                    iIndex = 2;
                    break;
                case 7:
                    iIndex = 3;
                    break;
                case 8:
                    iIndex = 1;
                    break;
                case 9:
                    iIndex = 3;
                    break;
                case 10:
                    iIndex = 1;
                    break;
                case 11:
                    iIndex = 2;
                    break;
                case 12:
                    iIndex = 1;
                    break;
                case 13:
                    iIndex = 3;
                    break;
                case 14:
                    iIndex = 2;
                    break;
                case 15:
                    iIndex = 4;
                    break;
                case 16:
                    iIndex = 3;
                    break;
                case 17:
                    iIndex = 2;
                    break;
                case 18:
                    iIndex = 1;
                    break;
                case 19:
                    iIndex = 2;
                    break;
                case 20:
                    iIndex = 3;
                    break;
                case 21:
                    iIndex = 4;
                    break;
                case 22:
                    iIndex = 1;
                    break;
                case 23:
                    iIndex = 2;
                    break;
                case 24:
                    iIndex = 3;
                    break;
                case 25:
                    iIndex = 4;
                    break;
                case 26:
                    iIndex = 2;
                    break;
                case 27:
                    iIndex = 3;
                    break;
                case 28:
                    iIndex = 1;
                    break;
                case 29:
                    iIndex = 3;
                    break;
                case 30:
                    iIndex = 1;
                    break;
                case 31:
                    iIndex = 2;
                    break;
                case 32:
                    iIndex = 1;
                    break;
                case 33:
                    iIndex = 3;
                    break;
                case 34: // 스테이지 테이블이 넘어감
                    iIndex = 5;
                    break;
                case 35: // 스테이지 테이블이 넘어감
                    iIndex = 5;
                    break;
                case 36: // 스테이지 테이블이 넘어감
                    iIndex = 5;
                    break;
                case 37: // 스테이지 테이블이 넘어감
                    iIndex = 5;
                    break;
                case 38: // 스테이지 테이블이 넘어감
                    iIndex = 5;
                    break;
                case 39: // 스테이지 테이블이 넘어감
                    iIndex = 5;
                    break;
                case 40: // 스테이지 테이블이 넘어감
                    iIndex = 5;
                    break;
                case 41: // 스테이지 테이블이 넘어감
                    iIndex = 6;
                    break;
                case 42: // 스테이지 테이블이 넘어감
                    iIndex = 6;
                    break;
                case 43: // 스테이지 테이블이 넘어감
                    iIndex = 6;
                    break;
                case 44: // 스테이지 테이블이 넘어감
                    iIndex = 6;
                    break;
                case 45: // 스테이지 테이블이 넘어감
                    iIndex = 6;
                    break;
                case 46: // 스테이지 테이블이 넘어감
                    iIndex = 6;
                    break;
                case 47: // 스테이지 테이블이 넘어감
                    iIndex = 6;
                    break;
                case 48: // 스테이지 테이블이 넘어감
                    iIndex = 7;
                    break;
                case 49: // 스테이지 테이블이 넘어감
                    iIndex = 7;
                    break;
                case 50: // 스테이지 테이블이 넘어감
                    iIndex = 7;
                    break;
                case 51: // 스테이지 테이블이 넘어감
                    iIndex = 7;
                    break;
                case 52: // 스테이지 테이블이 넘어감
                    iIndex = 7;
                    break;
                case 53: // 스테이지 테이블이 넘어감
                    iIndex = 7;
                    break;
                case 54: // 스테이지 테이블이 넘어감
                    iIndex = 7;
                    break;
            }
        }

        // The index is zero-padded to two digits, e.g. map index 13 maps to 3 and gives the sprite
        // worldmap_tower03.
        m_TowerimageSprite.spriteName = string.Format( "worldmap_tower{0:00}", iIndex);

        //  타워가 없을때에는...
        if ( _iFloorIndex <= 0) {
            m_HideRootObj.SetActive(false);
        } else {
            m_HideRootObj.SetActive(true);
        }

        // Together with the check above, floors 0 and -1 keep the slot active with its contents
        // hidden, while floors below -1 deactivate the whole slot.
        if (_iFloorIndex < -1) {
            this.gameObject.SetActive(false);
        } else {
            this.gameObject.SetActive(true);
        }
    }

    void TouchTower() {
        // Sets both drag flags on the tower window manager; nothing in this class clears them.
        Main.m_TowerWindowManager.m_TowerDragAble = true;
        Main.m_TowerWindowManager.m_TowerDragAbleMustOnceActive = true;        
    }

    void ClickTower() {
        print ("ClickTower");

        // A click during the unlock event ends that state and then passes the idle check, so it
        // can open the intro at once; any other state that is not idle ignores the click.
        if (Main.m_TowerWindowManager.m_TowerState == TowerState.UNLOCKEVENT) {
            Main.m_TowerWindowManager.m_TowerState = TowerState.IDLE;
        }

        // 타워 창이 반응 하는 경우 스테이지 인트로로 넘어감.

        if (Main.m_TowerWindowManager.m_TowerState != TowerState.IDLE) {
            return;
        }

        // Floors below 1 and slots without a table never open the intro. The selected slot is
        // stored before the window opens.
        if (m_pSST != null && m_pSST.m_Floor >= 1 ) {
            Main.m_TowerManager.m_CurSeletedTowerSlot = this; //   선택된 타워 정보 셋팅.
            Main.m_StageIntroWindow.OpenWindow(m_pSST);
        }
    }

	void Update() {
	}
}
