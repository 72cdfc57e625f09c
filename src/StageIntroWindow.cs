/*
 * Fills the window shown before a floor starts. It shows the floor number, a preview for each of
 * three armies with attack, defense and equipped weapons, four enemy entries plus a boss, the star
 * cost, and a rotating tip. OpenWindow must receive the stage table before anything reads m_pSST.
 * Both lists reuse hidden pooled slots before instantiating new ones. After the unit list is
 * rebuilt, a short countdown in Update refreshes and recenters its scroll view. The start button
 * enters the tower only when the floor is unlocked and a coupon could be used.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageIntroWindow : MonoBehaviour
{	
	private NGUI_MyPanelManager m_MainPanel;
	
	public bool m_isVisible = false;

    private UIPanel m_UIScrollViewPanel;
    private UIScrollView m_UIScrollView;
    private UIGrid m_Grid;
    private List<MyUnitSlot> m_SlotList = new List<MyUnitSlot>();
    private GameObject m_SlotPrefab;
    private bool m_EnterOnce = true;

    private StageStateTable m_pSST;

    private UIPanel m_UIScrollViewPanel2;
    private UIScrollView m_UIScrollView2;
    private UIGrid m_Grid2;
    private List<InMapObject> m_SlotList2 = new List<InMapObject>();
    private GameObject m_SlotPrefab2;

    private UILabel m_FloorLabel;


    private GameObject[] m_StarSpriteObj = new GameObject[3];

    private GameObject m_StarSpriteRoot;

    private MyUnit3Weapon[] m_MyUnitPrevieUI = new MyUnit3Weapon[3];

    /// <summary>
    /// Countdown set to 0.1 by UpdateMyUnitList. After it drops below zero, Update refreshes the
    /// scroll view once and sets it very high, so it does not fire again until the next rebuild.
    /// </summary>
    private float m_UpdateInvenLefeTime = 0;

	private int m_TipMaxCnt = 0;
	private int m_CurTipCnt = 0;
	private UILabel m_ToolTipLabel;
    private int m_iExportCnt = 0;

	private bool m_InitGUI = false;
	/// <summary>
	/// Lookups run once. The scroll view and its panel share ID 7711, and the grid and its
	/// centering component share ID 7712.
	/// </summary>
	public void InitGUI()
    {       
		if(m_InitGUI == true)
			return;
		
		m_InitGUI = true;             
        
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(7700);

        
        ////////////////////////////////

        m_UIScrollView = NGUI_IDManager.FindInID<UIScrollView>(7711);
        m_UIScrollViewPanel = NGUI_IDManager.FindInID<UIPanel>(7711);
        m_Grid = NGUI_IDManager.FindInID<UIGrid>(7712);
        m_UICenterOnChild = NGUI_IDManager.FindInID<UICenterOnChild>(7712);
        m_SlotPrefab = NGUI_IDManager.FindInID<Transform>(7799).gameObject;
        
      
        m_UIScrollView2 = NGUI_IDManager.FindInID<UIScrollView>(7750);
        m_UIScrollViewPanel2 = NGUI_IDManager.FindInID<UIPanel>(7750);
        m_Grid2 = NGUI_IDManager.FindInID<UIGrid>(7751);
        
        NGUI_IDManager.SetButtonEvent(7713, gameObject, "CloseWindow");
        NGUI_IDManager.SetButtonEvent(7720, gameObject, "ClickStartGame");
        NGUI_IDManager.SetButtonEvent(7721, gameObject, "UpdateTip");

        m_ToolTipLabel = NGUI_IDManager.FindInID<UILabel>(7742);


        // Tips use text IDs 230 to 235.
        m_TipMaxCnt = 6;
        
		m_FloorLabel = NGUI_IDManager.FindInID<UILabel>(7701);

        for (int i = 0; i < m_MyUnitPrevieUI.Length; i++)
        {
            m_MyUnitPrevieUI[i] = NGUI_IDManager.FindInID<MyUnit3Weapon>(7730 + i);        
        }


        m_StarSpriteRoot = NGUI_IDManager.FindInID<Transform>(7714).gameObject;
        for (int i = 0; i < m_StarSpriteObj.Length; i++)
        {
            m_StarSpriteObj[i] = NGUI_IDManager.FindInID<Transform>(7702 + i).gameObject;
        }        
    }
    
    /// <summary>
    /// A boss index of -1 or -2 means one of six fixed bosses is picked at random. Floors 1 to 10
    /// always show monster 47. For example, floor 8 with boss -1 lists 47 four times, then a random
    /// boss last.
    /// </summary>
    public void UpdateEnemyList()
    {        
        ClearList2();

        int[] _BossIndexes = new int[6] { 13
                                      ,10
                                      , 14
                                      , 17
                                      , 11 
                                      , 33 };

        int _iBossIndex = m_pSST.m_BossTypeIndex[0];
        if (m_pSST.m_BossTypeIndex[0] == -1 || m_pSST.m_BossTypeIndex[0] == -2)
        {
            int _iIndex = UnityEngine.Random.Range(0, _BossIndexes.Length);
            _iBossIndex = _BossIndexes[_iIndex];
        }

        int _iMonsterIndex = m_pSST.m_MonsterTypeIndex[0];
        if (m_pSST.m_Floor <= 10)
            _iMonsterIndex = 47;


        int[] _Types = new int[5] 
        {            
            _iMonsterIndex
            , _iMonsterIndex
            , _iMonsterIndex
            , _iMonsterIndex
            
            , _iBossIndex
            };
        
        for (int i = 0; i < _Types.Length; ++i)
        {
            InMapObject pSlot = GetEmptySlot2();

            if (pSlot != null)
            {
                pSlot.Init(true, "enemy", _Types[i], 0, 0, 1);
                // Slot names come from a counter padded to five digits, so 7 gives 00007. The
                // counter is never reset, so names keep rising across openings.
                pSlot.name = string.Format("{0:00000}", m_iExportCnt);
                pSlot.gameObject.SetActive(true);

                m_iExportCnt++;
            }
        }

        m_Grid2.repositionNow = true;
    }


    /// <summary>
    /// Hidden slots stay in the pool for GetEmptySlot2 to reuse.
    /// </summary>
    private void ClearList2()
    {
        
        for (int i = 0; i < m_SlotList2.Count; ++i)
        {
            if (m_SlotList2[i].m_Enable == true)
            {
                m_SlotList2[i].m_Enable = false;               
                m_SlotList2[i].Disable();               
            }
        }
    }

    /// <summary>
    /// Reactivates the first disabled slot. Otherwise it instantiates a new one under the enemy
    /// grid. If the new object lacks InMapObject, null is returned and the caller skips that entry.
    /// </summary>
    private InMapObject GetEmptySlot2()
    {
        for (int i = 0; i < m_SlotList2.Count; ++i)
        {
            if (m_SlotList2[i].m_Enable == false)
            {
                m_SlotList2[i].m_Enable = true;                
                m_SlotList2[i].Enable();                

                return m_SlotList2[i];
            }
        }

        //슬롯 더이상 없으면 add하기
        GameObject _SlotObj = (GameObject)GameObject.Instantiate(Resources.Load("InGameObj_ForPuzzle"));

        _SlotObj.transform.parent = m_Grid2.gameObject.transform;
        _SlotObj.transform.localScale = Vector3.one;
        _SlotObj.transform.localPosition = Vector3.zero;
        

        InMapObject pSlot = _SlotObj.GetComponent<InMapObject>();

        if (pSlot != null)
        {
            pSlot.m_Enable = true;
            pSlot.gameObject.SetActive(true);

            pSlot.m_isEditList = true;
            m_SlotList2.Add(pSlot);
        }

        return pSlot;
    }


	/// <summary>
	/// Checks the floor lock before using a coupon, so a locked floor costs nothing. A floor may be
	/// at most one past the last cleared one: with floor 4 cleared, floor 5 is allowed and floor 6
	/// is refused. A coupon result of -1 stops the start.
	/// </summary>
	public void ClickStartGame()
	{
        
        Main.m_SFXManager.PlaySound("menu_confirm", false, 1);

       

        if (m_pSST.m_Floor > Main.m_UserData.m_LastClearStageIndex + 1)
        {
            Main.m_NPCNotice.Add_Message(12, GameMessageType.NorMessage, ErrorList.GetErrorText(218));
            return;
        }
	
	    Main.m_UserData.m_isRetryOrNext = false;

		// 몇개 남았는지 체크
        if (Main.m_UserData.m_ChickenCouponManager.UseCoupon() == -1)
        {            
            Main.m_NPCNotice.Add_Message((int)NPCTYPE.SHOP, GameMessageType.NorMessage, ErrorList.GetErrorText(122));
            return;
        }

		CloseWindow();
               

		Main.m_TowerWindowManager.ClickEnterTowerBtn(m_pSST);

        if (Main.m_UserData.m_SelectedBossTable != null)
        {
            Main.m_UserData.m_SelectedBossTable.m_isCall = false;           
        }
    }

    /// <summary>
    /// The table is stored first because UpdateWindow and UpdateEnemyList read it.
    /// </summary>
    public void OpenWindow(StageStateTable _pSST)
	{
		m_isVisible = true;
        m_EnterOnce = true;
        
        m_pSST = _pSST;
                
        Main.m_GameTableManager.Set2dToolKitRenderQueue(3100);

        UpdateWindow();
        UpdateMyUnitList();

		// 팁 갱신       
		UpdateTip();
		
		m_MainPanel.BringIn();
		
        m_isVisible = true;
    }

    private void UpdateWindow()
    {
        // The floor number is wrapped in NGUI colour tags.
        m_FloorLabel.text = string.Format("[FFE05E]{0}[-] Floor", m_pSST.m_Floor);
                              
        for (int i = 0; i < m_MyUnitPrevieUI.Length; i++)
        {
            // Army level is experience / 100, truncated, so 250 gives 2.
            int _iArmyLevel = (int)(Main.m_UserData.m_CurArmyExp[i] / 100.0f);

            int _iAttackValue = (int)CommonFuctions.GetMyUnitAttackValue(i, m_pSST.m_Floor, 5, null);
            int _iDefenseValue = (int)CommonFuctions.GetMyUnitDefenseValue(i, m_pSST.m_Floor, 5, null);

            m_MyUnitPrevieUI[i].SetData(-1, _iArmyLevel, _iAttackValue, _iDefenseValue);


            // Each army shows its three equipment slots.
            for (int j = 0; j < 3; j++)
            {
                WeaponItem pWeaponItem = Main.m_UserData.m_UserEquipmentSlot.GetSettingWeaponItem((ARMYTYPE)i, (EquipSlotType)j);
                m_MyUnitPrevieUI[i].m_WeaponIcons[j].SetData(pWeaponItem);
            }
        }
        


        UpdateEnemyList();

        // A star cost of 0 hides the whole star row. Otherwise all stars are hidden, then the
        // first m_StarCost are shown.
        if (m_pSST.m_StarCost == 0)
        {            
            m_StarSpriteRoot.SetActive(false);
        }
        else
        {
            for (int i = 0; i < m_StarSpriteObj.Length; i++)
            {
                m_StarSpriteObj[i].SetActive(false);
            }

            for (int i = 0; i < m_pSST.m_StarCost; i++)
            {
                m_StarSpriteObj[i].SetActive(true);
            }


            m_StarSpriteRoot.SetActive(true);
        }
    }

    
	/// <summary>
	/// Only the enemy list is cleared here. The unit list is rebuilt on the next open.
	/// </summary>
	public void CloseWindow()
	{
		m_isVisible = false;
		m_MainPanel.Dismiss();          
		
        m_isVisible = false;


        ClearList2();
    }
    
    private void ClearList()
    {

        for (int i = 0; i < m_SlotList.Count; ++i)
        {
            if (m_SlotList[i].m_isUse == true)
            {
                m_SlotList[i].m_isUse = false;
                m_SlotList[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same pooling as GetEmptySlot2, but it uses m_isUse and clones m_SlotPrefab under m_Grid.
    /// </summary>
    private MyUnitSlot GetEmptySlot()
    {

        for (int i = 0; i < m_SlotList.Count; ++i)
        {
            if (m_SlotList[i].m_isUse == false)
            {
                m_SlotList[i].m_isUse = true;
                m_SlotList[i].gameObject.SetActive(true);

                return m_SlotList[i];
            }
        }


        //슬롯 더이상 없으면 add하기
			
		GameObject _SlotObj = NGUITools.AddChild(m_Grid.gameObject, m_SlotPrefab);
		
		// Remove the slot's own panel so it stays inside the scroll view
		UIPanel pUIPanel = _SlotObj.GetComponent<UIPanel>();
		if(pUIPanel)
			Object.Destroy(pUIPanel);	

        MyUnitSlot pSlot = _SlotObj.GetComponent<MyUnitSlot>();
        if (pSlot != null)
        {            
            pSlot.m_isUse = true;
            pSlot.gameObject.SetActive(true);

            m_SlotList.Add(pSlot);
        }

        return pSlot;
    }

	/// <summary>
	/// Hides the use mark on every slot that is in use.
	/// </summary>
	public void AllDisableUseMark()
	{
        for (int i = 0; i < m_SlotList.Count; ++i)
        {
            if (m_SlotList[i].m_isUse == true)
            {
                m_SlotList[i].m_UseObj.SetActive(false);
            }
        }
	}
	
	/// <summary>
	/// Shows the current tip, then moves on. The index wraps at m_TipMaxCnt, so tips run 230
	/// through 235 and start over.
	/// </summary>
	public void UpdateTip()
	{
		m_ToolTipLabel.text = ErrorList.GetErrorText(230+m_CurTipCnt);
		m_CurTipCnt++;
		
		if(m_CurTipCnt == m_TipMaxCnt)
		{
			m_CurTipCnt = 0;
		}
	}
	
    /// <summary>
    /// Lists only boss table entries that are not null and have isMyUnitAble equal to 1. It then
    /// asks the grid to reposition and starts the refresh countdown.
    /// </summary>
    public void UpdateMyUnitList()
    {
        ClearList();


        for (int i = 0; i < Main.m_GameTableManager.m_BST.Length; i++)
        {
            BossTable pBST = Main.m_GameTableManager.m_BST[i];
            if (pBST == null)
                continue;

            if (pBST.isMyUnitAble != 1)
                continue;

            //slot 얻어옴
            MyUnitSlot pSlot = GetEmptySlot();
            if (pSlot != null)
            {
                pSlot.SetData(pBST);
            }
        }


        m_Grid.repositionNow = true;
        m_UpdateInvenLefeTime = 0.1f;
    }
    
    /// <summary>
    /// When the countdown expires, sets the panel alpha and scrollbar to a second value and back,
    /// ending at alpha 1 and bar value 0. It then updates the scrollbars and position and centers
    /// on m_CurUseBossObj when one is set.
    /// </summary>
    void Update()
	{
        m_UpdateInvenLefeTime -= Time.deltaTime;
        if (m_UpdateInvenLefeTime < 0.0f)
        {
            m_UpdateInvenLefeTime = 1000000000.0f;
            m_UIScrollViewPanel.alpha = 0.999f;
            m_UIScrollViewPanel.alpha = 1.0f;

            if (m_UIScrollView.verticalScrollBar != null)
            {
                m_UIScrollView.verticalScrollBar.value = 0.01f; ;
            }

            if (m_UIScrollView.verticalScrollBar != null)
            {
                m_UIScrollView.verticalScrollBar.value = 0.0f; ;
            }

            m_UIScrollView.UpdateScrollbars(true);
            m_UIScrollView.UpdatePosition();


            if (m_CurUseBossObj != null)
            {
                m_UICenterOnChild.CenterOn(m_CurUseBossObj.transform);
            }
        }
    }
	
	public GameObject m_CurUseBossObj;

    private UICenterOnChild m_UICenterOnChild;
}
