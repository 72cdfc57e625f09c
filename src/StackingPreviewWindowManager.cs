/*
 * Runs a preview queue of up to 30 cards in m_SlotArray. Each new card enters at index 29, and
 * UpdateListPos moves it to the lowest free index and tweens it to x = index × 20. AddFirstCard
 * fills the queue and enables Update, which, while the window is open, adds cards on a timer.
 * Whenever the stacking window has an empty slot, Update also hands the front card to it. Cards
 * are pooled in m_CardList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class StackingPreviewWindowManager : MonoBehaviour {
    private NGUI_MyPanelManager m_MainPanel;

    private bool m_InitGUI = false;

    private StackingItemIcon[] m_SlotArray = new StackingItemIcon[30];
    /// <summary>
    /// Entry index for new cards; CreateStackCard adds nothing while it is occupied.
    /// </summary>
    private int m_MaxSlotCnt = 29;
    private float m_StackItemInterval = 0.1f;

    private List<StackingItemIcon> m_CardList = new List<StackingItemIcon>();
    private Transform m_RootPos;

    private bool m_isOpen = false;

    private float m_LastAddTime = 0f;
    private bool m_AddFirstCard = false;

    private ARMYTYPE m_Level2StackLastArmyType;
    private int m_Level2StackCnt = 0;

    public void InitGUI() {
        if (m_InitGUI)
            return;
        m_InitGUI = true;
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>((int)NGUI_IDList.idList.iPanelManager_BlockCardWindow);
        m_RootPos = NGUI_IDManager.FindInID<Transform>((int)NGUI_IDList.idList.iROOT_BlockCardWindow);
    }

    /// <summary>
    /// A disabled card is reused only after more than 2 seconds, so one disabled at 10.0 is
    /// eligible after 12.0. A new icon starts at local x 1000, beyond every slot position (at most
    /// 580).
    /// </summary>
    public StackingItemIcon GetEmptyCard() {
        for (int i = 0; i < m_CardList.Count; i++) {
            if (m_CardList[i].m_Enable == false) 
            {
                if (Time.time - m_CardList[i].m_DisableTime > 2f) { 
                    m_CardList[i].Enable();
                    return m_CardList[i];
                }
            }
        }

        GameObject pIcon = (GameObject)Instantiate(Resources.Load("StackingPreviewItemIcon"));
        pIcon.transform.parent = m_RootPos;
        pIcon.transform.localScale = new Vector3(1, 1, 1);
        pIcon.transform.localPosition = new Vector3(1000, 0, 0);

        StackingItemIcon pScript = pIcon.GetComponent<StackingItemIcon>();
        pScript.Enable();

        m_CardList.Add(pScript);
        print("GetDamageNum " + m_CardList.Count);
        return pScript;
    }

    /// <summary>
    /// The 29 calls fill indices 0 to 28, because each card drops from 29 to the lowest free index.
    /// </summary>
    public void AddFirstCard() {
        for (int i = 0; i < m_MaxSlotCnt; ++i) {
            CreateStackCard();
        }
        m_LastAddTime = Time.time;

        m_AddFirstCard = true;
    }

    /// <summary>
    /// Returns -1 on reaching the card itself, so cards only move toward index 0.
    /// </summary>
    int GetEmptySlot(StackingItemIcon _pCard) {
        for (int i = 0; i < m_SlotArray.Length; ++i) {
            if (m_SlotArray[i] == _pCard) {
                return -1;
            }
            else if (m_SlotArray[i] == null) {
                return i;
            }
        }
        return -1;
    }


    public void CreateStackCard(int _ArmyType = -1, int _Level = 1) {
        if (m_SlotArray[m_MaxSlotCnt] == null) {
            StackingItemIcon pIcon = GetEmptyCard();
            if (pIcon) {

                ARMYTYPE _CreateArmyType = ARMYTYPE.KNIGHT;
                if(_ArmyType == -1) {
                    // Integer Random.Range excludes its maximum, so each army type has a one-third
                    // chance. Level 2 needs iLevelValue (0 to 100) at most the bonus plus 1, which
                    // is 2 values out of 101 with no bonus.
                    int iValue = UnityEngine.Random.Range(0, 3000);
                    int iLevelValue = UnityEngine.Random.Range(0, 101);

                    if(iValue >= 0 && iValue < 1000) {
                        _CreateArmyType = ARMYTYPE.KNIGHT;
                        if(iLevelValue <= Main.m_UserData.m_UserItemBonusState.m_KnightLv2BonusValue + 1) {
                            _Level = 2;
                        }
                    }

                    if(iValue >= 1000 && iValue < 2000) {
                        _CreateArmyType = ARMYTYPE.ARCHER;
                        if (iLevelValue <= Main.m_UserData.m_UserItemBonusState.m_ArcherLv2BonusValue + 1) {
                            _Level = 2;
                        }
                    }

                    if (iValue >= 2000 && iValue < 3000) {
                        _CreateArmyType = ARMYTYPE.MAGICIAN;
                        if (iLevelValue <= Main.m_UserData.m_UserItemBonusState.m_MagicianLv2BonusValue + 1) {
                            _Level = 2;
                        }
                    }

                }
                else {
                    _CreateArmyType = (ARMYTYPE)_ArmyType;
                }

                pIcon.Init(_CreateArmyType, _Level);
                m_SlotArray[m_MaxSlotCnt] = pIcon;
            }

            UpdateListPos();
        }
    }

    public void MoveEndEvent() {
    }

    public void UpdateListPos() {
        // Visiting indices in ascending order while cards only move lower means each card moves at
        // most once per call.
        for(int i=0;i < m_SlotArray.Length; ++i) {
            if(m_SlotArray[i] != null) {
                StackingItemIcon pCard = m_SlotArray[i];
                int emptySlot = GetEmptySlot(pCard);
                if (emptySlot == -1)
                    continue;

                m_SlotArray[i].m_iX = emptySlot;
                m_SlotArray[emptySlot] = m_SlotArray[i];
                m_SlotArray[i] = null;

                Vector3 vPos = new Vector3(pCard.m_iX * 20f, 0, 0);

                Hashtable args = new Hashtable();
                args.Add("position", vPos);
                args.Add("easetype", iTween.EaseType.linear);
                args.Add("time", 0.15f);
                args.Add("delay", 0.0f);
                args.Add("islocal", true);
                args.Add("onComplete", "MoveEndEvent");
                args.Add("oncompletetarget", gameObject);

                iTween.MoveTo(pCard.gameObject, args);
            }
        }
    }

    public void OpenWindow() {
        m_MainPanel.BringIn();
        m_isOpen = true;
    }

    /// <summary>
    /// Disabled cards stay in m_CardList for later reuse.
    /// </summary>
    public void CloseWindow() {
        for (int i = 0; i < m_SlotArray.Length; ++i) {
            if (m_SlotArray[i] != null)
                m_SlotArray[i].Disable();
            m_SlotArray[i] = null;
        }

        m_MainPanel.Dismiss();
        m_isOpen = false;
    }

    void Update() {
        if (m_isOpen == true) {
            if (m_AddFirstCard == true) {
                // The interval is 0.1 seconds minus the bonus, so a bonus of 0.04 gives more than
                // 0.06 seconds, and 0.1 or more removes the wait.
                if (Time.time - m_LastAddTime > (m_StackItemInterval - Main.m_UserData.m_UserItemBonusState.m_StackCardRespawnIntervalBonus)) {
                    m_LastAddTime = Time.time;
                    CreateStackCard();
                }

                if (Main.m_StackingWindowManager.isExistEmptySlot()) {
                    if (m_SlotArray[0] != null) {
                        // Every second handover replaces the front card's type with the last
                        // handed type plus one, modulo 3, so those two differ; the counter then
                        // restarts.
                        m_Level2StackCnt++;
                        // 같은게 2개 이상 안나오도록 처리
                        if(m_Level2StackCnt >= 2) {
                            m_Level2StackCnt = 0;
                            m_SlotArray[0].m_ArmyType = ((int)m_Level2StackLastArmyType + 1) % 3;
                        }

                        m_Level2StackLastArmyType = (ARMYTYPE)m_SlotArray[0].m_ArmyType;

                        // The stacking window gets the front card's army type; the card is then
                        // disabled and the queue compacted toward index 0.
                        Main.m_StackingWindowManager.CreateStackCard(m_SlotArray[0].m_ArmyType);

                        m_SlotArray[0].Disable();
                        m_SlotArray[0] = null;

                        UpdateListPos();
                    }
                }
            }
        }
    }
}
