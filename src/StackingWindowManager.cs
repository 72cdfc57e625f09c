/*
 * Runs a row of stacking card icons. It pools the card objects, places each new card in an entry
 * slot, and slides every card into the lowest free slot with iTween. When each slide finishes,
 * MoveEndEvent merges neighbouring cards of the same army type up to level 5. That merge compacts
 * the row again, so merges can cascade. Separately, it records each exported unit, updates a
 * quality gauge from the average exported level, and resets its counters on OpenWindow and its
 * slots and cycles on CloseWindow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class StackingWindowManager : MonoBehaviour
{
    
	private NGUI_MyPanelManager m_MainPanel;
    


    private UILabel[] m_Army5LevelCntLabel = new UILabel[3];
    private int[] m_Army5LevelCnt = new int[3];
    private UISlider m_QualityGauge;

    private UILabel m_QualityLabel;
    private UILabel m_ExportUnitCntLabel;
    public ExportLeftTimeWindow m_ExportLeftTimeWindow;

    int m_ExportUnitCnt = 0;
    int m_TotalCardCostPoint = 0;
    int m_CraeteCardCnt = 0;
    private bool m_InitGUI = false;
    

	/// <summary>
	/// The flag makes repeat calls do nothing, so the widget lookups by ID happen once.
	/// </summary>
	public void InitGUI()
    {       
		if(m_InitGUI == true)
			return;
		
		m_InitGUI = true;             
        
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(2300);

        
        ////////////////////////////////

        NGUI_IDManager.SetButtonEvent(2301, gameObject, "CloseWindow");

        m_QualityGauge = NGUI_IDManager.FindInID<UISlider>(2302);
        m_QualityLabel = NGUI_IDManager.FindInID<UILabel>(2303);
        m_ExportUnitCntLabel = NGUI_IDManager.FindInID<UILabel>(2304);

        for (int i = 0; i < 3; i++)
        {
            // Reads IDs 2305, 2306 and 2307, one label for each army index 0 to 2.
            m_Army5LevelCntLabel[i] = NGUI_IDManager.FindInID<UILabel>(2305 + i);       
        }
        

        ////////////////////////////////
    }

	public Transform m_RootPos;
	bool m_isOpen = false;

    float m_LastAddTime = 0;
    int m_nBtnClickCnt = 0; // 스테킹 버튼을 연속해서 누른 횟수

    /// <summary>
    /// Index of the entry slot where CreateStackCard puts each new card. While that slot is
    /// occupied, no new card is created.
    /// </summary>
    public int m_MaxSlotCnt = 9;	

	/// <summary>
	/// Index in this array is the card's position in the row, kept in the card's m_iX by
	/// UpdateListPos.
	/// </summary>
	public StackingItemIcon[] m_SlotArray = new StackingItemIcon[11];

    public XY_INT_POSITION m_TargetPos;

    float m_StackItemInterval = 0.1f;
    private bool m_AddFirstCard = false;
    int m_LastExportArmyType = 0;
    bool m_Army3LevelExport = true;
    float m_CardRestoreTime = 0.3f;
    float m_CurCardRestoreTime = 0;

    public List<StackCharInfo> m_StackCharList = new List<StackCharInfo>();
    List<StackingItemIcon> m_CardList = new List<StackingItemIcon>();


    /// <summary>
    /// Reuses the first pooled card that was disabled more than 2 seconds ago. A card disabled more
    /// recently is passed over, and a new one is instantiated instead. New cards start at local x
    /// 1000 under m_RootPos and join the pool.
    /// </summary>
    public StackingItemIcon GetEmptyCard()
    {
        for (int i = 0; i < m_CardList.Count; i++)
        {
            if (!m_CardList[i].m_Enable)
            {
                if (Time.time - m_CardList[i].m_DisableTime > 2)
                {
                    m_CardList[i].Enable();
                    return m_CardList[i];
                }                
            }           
        }

        GameObject _Obj = (GameObject)GameObject.Instantiate(Resources.Load("StackingItemIcon"));
        _Obj.transform.parent = m_RootPos;
        _Obj.transform.localScale = Vector3.one;
        _Obj.transform.localPosition = new Vector3(1000, 0, 0);

        StackingItemIcon pCard = _Obj.GetComponent<StackingItemIcon>();
        pCard.Enable();
        m_CardList.Add(pCard);

        return pCard;
    }

    public void AddFirstCard()
    {
        m_AddFirstCard = true;
        m_LastAddTime = Time.time;
    }

    public void UpdateArmy5LevelCnt()
    {


    }

    /// <summary>
    /// Passes the export on to the export window and the quest checks, then keeps a StackCharInfo
    /// record. The level is added to the cost total and the count of created cards rises, so
    /// exports at levels 3 and 2 give a total of 5 over 2 cards. The gauge then shows 5 / 10 = 0.5.
    /// </summary>
    public void AddCharInfo(ARMYTYPE _ArmyType, int _Level, int _StackCharIndex)
    {

        Main.m_StackingWindowManager.m_ExportLeftTimeWindow.ExportCard(_Level);
        Main.m_QuestProcess.QuestRequirment_InGame_ExportArmy(_ArmyType, _Level);
        





        UpdateArmy5LevelCnt();

        m_ExportUnitCnt++;

        StackCharInfo _StackCharInfo = new StackCharInfo();
        _StackCharInfo.m_ArmyType = _ArmyType;
        _StackCharInfo.m_Level = _Level;
        _StackCharInfo.m_StackCharIndex = _StackCharIndex;

        m_StackCharList.Add(_StackCharInfo);
        m_TotalCardCostPoint += _Level;
        m_CraeteCardCnt++;

        UpdateQuityGauge();

        

        Main.m_PuzzleWindowManager.UpdateWindow();
    }

	/// <summary>
	/// Empties the card's slot before compacting, so cards to its right slide one slot left.
	/// </summary>
	public void ClickBtn(StackingItemIcon _target)    
    {
        m_SlotArray[_target.m_iX] = null;
        _target.Disable();
		UpdateListPos();
	}

    /// <summary>
    /// Scans from slot 0. It returns the first empty index, or -1 once the card itself is met
    /// first. With slots [A, empty, B], B gets 1 while A gets -1 and stays put.
    /// </summary>
    private int GetEmptySlot(StackingItemIcon _pCard)
    {
        for (int i = 0; i < m_SlotArray.Length; i++)
        {
            if (m_SlotArray[i] == _pCard)
                return -1;

            if (m_SlotArray[i] == null)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Only the entry slot is checked, not the whole row.
    /// </summary>
    public bool isExistEmptySlot()
    {
        if (m_SlotArray[m_MaxSlotCnt] == null)
            return true;

        return false;
    }

	/// <summary>
	/// Successive cards cycle type 0, 1, 2 while the level alternates 3, 2. This gives (0,3),
	/// (1,2), (2,3), (0,2), (1,3), (2,2), and the pattern repeats every six cards.
	/// </summary>
	public void CreateStackCard(int _ArmyType = -1, int _Level = 1)
	{

        if (m_SlotArray[m_MaxSlotCnt] == null)
        {
            StackingItemIcon pCard = GetEmptyCard();                            
            
            if (pCard)
            {
                if (m_Army3LevelExport == true)
                {
                    pCard.Init((ARMYTYPE)(m_LastExportArmyType), 3);
                }
                else
                {
                    pCard.Init((ARMYTYPE)(m_LastExportArmyType), 2); 
                }

                m_Army3LevelExport = !m_Army3LevelExport;

                m_LastExportArmyType++;
                if (m_LastExportArmyType >= 3)
                {
                    m_LastExportArmyType = 0;
                }
                
                // The card starts in the entry slot, and UpdateListPos then moves it to the first
                // free slot.
                m_SlotArray[m_MaxSlotCnt] = pCard;
            }            

            UpdateListPos();
        }
	}

	/// <summary>
	/// iTween calls this when each slide ends. It merges each same-type pair left to right into the
	/// left card. Levels 4 and 3 give 7, so the left card is capped at 5 and the right keeps 2.
	/// Levels 2 and 2 give 4, and the right card is disabled. The final compaction starts new
	/// slides, so later merges follow.
	/// </summary>
	public void MoveEndEvent()
	{
		for ( int i = 0; i < m_SlotArray.Length - 1; i++)
		{
			if ( m_SlotArray[i+0] != null && m_SlotArray[i+1] != null)
			{
                // A left card already at max level never absorbs its neighbour.
                if (m_SlotArray[i].isMaxLevel() == true)
                    continue;
				
				if ( m_SlotArray[i+0].m_ArmyType == 
					m_SlotArray[i+1].m_ArmyType)
				{
					m_SlotArray[i].m_CurLevel += 
					m_SlotArray[i+1].m_CurLevel;

					if ( m_SlotArray[i].m_CurLevel >=  5)
					{
                        m_SlotArray[i].ShowMaxLevelStackEffect();                        
					}
				
					
					if (  m_SlotArray[i].m_CurLevel >  5)
					{                        
                        m_SlotArray[i+1].m_CurLevel = m_SlotArray[i].m_CurLevel - 5;
						m_SlotArray[i].m_CurLevel =  5;
                        m_SlotArray[i+1].UpdateImage();
					}
					else
					{
                        m_SlotArray[i+1].Disable();
                        m_SlotArray[i+1] = null;                        
					}                     
                    m_SlotArray[i].UpdateImage();
				}
			}
		}        

        UpdateListPos();
	}

	/// <summary>
	/// Moves each card down to the lowest free slot and tweens it there over 0.15 seconds. A card
	/// already compact gets no tween. Because cards only move to lower indices, the ascending loop
	/// never visits a moved card twice.
	/// </summary>
	public void UpdateListPos()
	{       
		for ( int i = 0; i < m_SlotArray.Length; i++)
		{
			if ( m_SlotArray[i] != null)
			{                
				StackingItemIcon pCard =m_SlotArray[i];
				
				int _x = GetEmptySlot(pCard);
				if ( _x == -1)
					continue;

				m_SlotArray[i].m_iX = _x;
				m_SlotArray[_x] = m_SlotArray[i];
				m_SlotArray[i] = null;
				

				// Each slot is 75 units wide, so slot 3 sits at local x 225.
				Vector3 _pos = new Vector3(pCard.m_iX*75,0,0);

				Hashtable _var = new Hashtable();
				_var.Add("position",_pos);
				_var.Add("easetype", iTween.EaseType.linear);
				_var.Add("time", 0.15f);
				_var.Add("delay", 0.0f);
				_var.Add("islocal",true);
				_var.Add("onComplete","MoveEndEvent");
				_var.Add("oncompletetarget",gameObject);
				// Every finished tween calls back MoveEndEvent on this object.
				iTween.MoveTo(pCard.gameObject,_var);				
			}
		}		
	}

    private void UpdateQuityGauge()
    {        
        if (m_CraeteCardCnt != 0)
        {
            // Average level as a fraction of 5, e.g. levels 3 and 5 give 8 / 10 = 0.8; with no
            // card the gauge shows zero, which also avoids dividing by zero.
            float _QuityPoint = m_TotalCardCostPoint / (m_CraeteCardCnt * 5.0f);

            Main.m_MyBossHPAndSkillWindow.m_CurManCnt.SetManGaugeValue(_QuityPoint);
            
        }
        else
        {
            Main.m_MyBossHPAndSkillWindow.m_CurManCnt.SetManGaugeValue(0f);
        }
    }

    /// <summary>
    /// Each opening starts the export counts, the gauge and the level-5 counts from zero, and uses
    /// card-count export mode.
    /// </summary>
    public void OpenWindow()
    {
        m_isOpen = true;

        m_ExportUnitCnt = 0;
        m_TotalCardCostPoint = 0;
        m_CraeteCardCnt = 0;
        
        UpdateQuityGauge();
        m_ExportLeftTimeWindow.SetExportType(ExportGameType.CARDCNT);

        for (int i = 0; i < 3; i++)
        {
            m_Army5LevelCnt[i] = 0;
        }

        UpdateArmy5LevelCnt();

    }


    /// <summary>
    /// Disables every card and empties all slots. It also restarts the type and level cycle, so the
    /// next first card is type 0 at level 3. The export counters are reset by OpenWindow, not here.
    /// </summary>
    public void CloseWindow()
    {
        for (int i = 0; i < m_SlotArray.Length; i++)
        {
            if (m_SlotArray[i] != null)
            {
                m_SlotArray[i].Disable();
            }

            m_SlotArray[i] = null;
        }

        m_AddFirstCard = false;
        m_StackCharList.Clear();
        m_isOpen = false;
        m_LastExportArmyType = 0;
        m_Army3LevelExport = true;
        m_ExportLeftTimeWindow.LockCardPanel();
    }





	/// <summary>
	/// Does nothing while the window is closed.
	/// </summary>
	void Update()
	{
        if (m_isOpen == false)
            return;

  
	}
}
