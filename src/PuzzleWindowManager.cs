/*
 * Runs the pre-battle puzzle window. It keeps a pool of InMapObject slots under a grid and fills
 * them from the stacking window's character list. It also tracks a clear item and a rainbow item
 * through two checkboxes. InitGUI must run once before anything else, because it resolves every
 * widget and builds the first ten pooled slots. OpenWindow resets the board and both items,
 * UpdateWindow adds any new characters, and ClickStart closes the window and moves the stage to
 * PLAYING.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PuzzleWindowManager : MonoBehaviour {
    private NGUI_MyPanelManager m_MainPanel;
    private UIPanel m_UIScrollViewPanel;
    private UIScrollView m_UIScrollView;
    private UIGrid m_Grid;
    private GameObject m_SlotPrefab;

    private GameObject m_StartBtnObj;

    public BoardController m_pBoardController;

    private bool m_InitGUI = false;

    /// <summary>
    /// Stack index of the character whose slot gets the PUZZLE_INIT talk when UpdateMyUnitList
    /// places it; other code sets it.
    /// </summary>
    [HideInInspector]
    public int m_LastSpawnCharIndexCnt = 0;
    private List<InMapObject> m_SlotList = new List<InMapObject>();
    /// <summary>
    /// Holds the same slots as m_SlotList, but GetLeastTalkedChar re-sorts it by m_TalkUse, so
    /// m_SlotList keeps creation order.
    /// </summary>
    private List<InMapObject> m_SlotList_ForTalk = new List<InMapObject>();

    /// <summary>
    /// Names each placed slot's GameObject with five zero-padded digits, so a count of 7 gives
    /// "00007"; OpenWindow resets it to 0.
    /// </summary>
    private int m_iExportCnt = 0;

    private UIToggle m_ClearItemCheckBox;
    /// <summary>
    /// For both items, Active means the checkbox is armed and Use means the item was spent in this
    /// window session; only the Reset methods clear both.
    /// </summary>
    public bool m_ActiveClearItem = false;
    public bool m_UseClearItem = false;

    private UIToggle m_RainbowItemCheckBox;
    public bool m_ActiveRainbowItem = false;
    public bool m_UseRainbowItem = false;


    /// <summary>
    /// Runs once. Buttons are bound by method name string, so ClickStart, ClickClearItem and
    /// ClickRainbowItem must keep these exact names.
    /// </summary>
    public void InitGUI() {
        if (m_InitGUI)
            return;
        m_InitGUI = true;
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>((int)NGUI_IDList.idList.iPanelManager_GamePuzzleWindowPanel);
        m_UIScrollViewPanel = NGUI_IDManager.FindInID<UIPanel>((int)NGUI_IDList.idList.iPanel_GamePuzzleWindowUIScrollViewPanel);
        m_Grid = NGUI_IDManager.FindInID<UIGrid>((int)NGUI_IDList.idList.iGrid_GamePuzzleGrid);

        m_StartBtnObj = NGUI_IDManager.FindInID<Transform>((int)NGUI_IDList.idList.iButtonImage_GamePuzzleWindowStartBtn).gameObject;
        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iButtonImage_GamePuzzleWindowStartBtn, gameObject, "ClickStart");

        m_pBoardController = NGUI_IDManager.FindInID<BoardController>((int)NGUI_IDList.idList.iBoardController_GamePuzzleBoardController);

        m_ClearItemCheckBox = NGUI_IDManager.FindInID<UIToggle>((int)NGUI_IDList.idList.iToggle_GamePuzzleWindowClearItemCheckBox);
        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iToggle_GamePuzzleWindowClearItemCheckBox, gameObject, "ClickClearItem");

        m_RainbowItemCheckBox = NGUI_IDManager.FindInID<UIToggle>((int)NGUI_IDList.idList.iToggle_GamePuzzleWindowRainbowItemCheckBox);
        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iToggle_GamePuzzleWindowRainbowItemCheckBox, gameObject, "ClickRainbowItem");

        PreBuild();
    }

    //Rainbow Item
    void ClickRainbowItem() {
        // Once armed, the rainbow item cannot be switched off by clicking; the checkbox is forced
        // back on until ResetRainbowItem.
        if (m_ActiveRainbowItem == true) {
            m_RainbowItemCheckBox.value = true;
            return;
        }

        // 보유 아이템이 없다.
        if (Main.m_UserData.m_RainbowBugItemController.GetValue() <= 0) {
            m_RainbowItemCheckBox.value = false;
            m_ActiveRainbowItem = false;

            Main.m_GoldStoreWindow.OpenWindow();
            return;
        }

        // Arming spends one unit at once, so stock 3 becomes 2. The clear item is spent later, in
        // UseClearItem.
        m_ActiveRainbowItem = true;
        m_UseRainbowItem = true;
        Main.m_UserData.m_RainbowBugItemController.SetValue(Main.m_UserData.m_RainbowBugItemController.GetValue() - 1);

        Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.NorMessage, ErrorList.GetErrorText((int)ErroList.Rainbow_Bug_ActiveText));
    }
    //ClearItem
    void ClickClearItem() {
        // 보유 아이템이 없다.
        if (Main.m_UserData.m_ClearItemController.GetValue() <= 0) {
            // With zero or negative stock the tick is undone, the item stays unarmed and the gold
            // store opens.
            m_ClearItemCheckBox.value = false;
            m_ActiveClearItem = false;

            Main.m_GoldStoreWindow.OpenWindow();
            return;
        }

        // A clear item already spent this session cannot be armed again.
        if(m_UseClearItem) {
            m_ClearItemCheckBox.value = false;
            m_ActiveClearItem = false;

            Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.NorMessage, ErrorList.GetErrorText((int)ErroList.Clean_Bug_Return));
            return;
        }

        // Otherwise each click flips the armed state, and the notice shows only when arming.
        m_ActiveClearItem = !m_ActiveClearItem;
        if (m_ActiveClearItem == true) {
            Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.NorMessage, ErrorList.GetErrorText((int)ErroList.Clean_Bug_ActiveText));
        }
    }
    /// <summary>
    /// If armed, unticks the box, marks the item used so ClickClearItem refuses to re-arm it, and
    /// lowers stock by one. It therefore returns true at most once between resets.
    /// </summary>
    public bool UseClearItem() {
        if(m_ActiveClearItem == true) {
            m_ClearItemCheckBox.value = false;
            m_ActiveClearItem = false;
            m_UseClearItem = true;

            Main.m_UserData.m_ClearItemController.SetValue(Main.m_UserData.m_ClearItemController.GetValue() - 1);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only reports the armed state; the stock was already taken in ClickRainbowItem.
    /// </summary>
    public bool UseRainbowItem() {
        if (m_ActiveRainbowItem == true) {
            return true;
        }
        return false;
    }

    public void ResetClearItem() {
        m_ClearItemCheckBox.value = false;
        m_ActiveClearItem = false;
        m_UseClearItem = false;
    }
    public void ResetRainbowItem() {
        m_RainbowItemCheckBox.value = false;
        m_ActiveRainbowItem = false;
        m_UseRainbowItem = false;
    }


    /// <summary>
    /// Creates ten slots and disables them at once, so the pool starts with ten reusable instances.
    /// </summary>
    void PreBuild() {
        for(int i=0;i<10;++i) {
            GetEmptySlot();
        }

        ClearList();
    }

    void ClickStart() {
        Main.m_SFXManager.PlaySound("menu_confirm", false, 1f);

        Main.m_PuzzleWindowManager.CloseWindow();
        Main.m_Stage.SetState(GAMEROOMSTATE.PLAYING);
    }

    /// <summary>
    /// Enables and returns the first disabled slot. Only when none is free does it instantiate
    /// InGameObj_ForPuzzle under the grid and add it to both lists. Returns null if the new object
    /// has no InMapObject.
    /// </summary>
    InMapObject GetEmptySlot() {
        for(int i=0;i< m_SlotList.Count;++i) {
            if (m_SlotList[i].m_Enable == false) {
                m_SlotList[i].m_Enable = true;
                m_SlotList[i].Enable();
                return m_SlotList[i];
            }
        }

        GameObject pIcon = (GameObject)Instantiate(Resources.Load("InGameObj_ForPuzzle"));
        pIcon.transform.parent = m_Grid.gameObject.transform;
        pIcon.transform.localScale = new Vector3(1, 1, 1);
        pIcon.transform.localPosition = new Vector3(0, 0, 0);

        InMapObject pScript = pIcon.GetComponent<InMapObject>();
        if(pScript != null) {
            pScript.m_Enable = true;
            pScript.gameObject.SetActive(true);
            pScript.m_isEditList = true;
            m_SlotList.Add(pScript);
            m_SlotList_ForTalk.Add(pScript);
        }

        return pScript;
    }

    /// <summary>
    /// Ascending m_TalkUse. List.Sort is not stable, so slots with equal counts may swap between
    /// calls.
    /// </summary>
    public int ListSort(InMapObject p1, InMapObject p2) {
        if(p1.m_TalkUse < p2.m_TalkUse) {
            return -1;
        }
        else if(p1.m_TalkUse > p2.m_TalkUse) {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// With talk counts 3, 1, 2, the slot with 1 is returned if it is enabled and matches m_Type,
    /// or any type when _CharType is -1. Otherwise the scan moves on, and null means no enabled
    /// match.
    /// </summary>
    public InMapObject GetLeastTalkedChar(int _CharType = -1) {
        //정렬
        m_SlotList_ForTalk.Sort(ListSort);

        for (int i=0;i< m_SlotList_ForTalk.Count; ++i) {
            if(m_SlotList_ForTalk[i].m_Enable == true) {
                if (_CharType != -1) {
                    if (m_SlotList_ForTalk[i].m_Type == _CharType)
                        return m_SlotList_ForTalk[i];
                }
                else {
                    return m_SlotList_ForTalk[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Disabled slots stay in both lists, so GetEmptySlot can reuse them.
    /// </summary>
    void ClearList() {
        for(int i=0;i< m_SlotList.Count; ++i) {
            if(m_SlotList[i].m_Enable == true) {
                m_SlotList[i].m_Enable = false;
                m_SlotList[i].Disable();
            }
        }
    }

    /// <summary>
    /// Skips stacking characters already flagged, so repeated calls add only new ones. The flag is
    /// set only after a slot was obtained, so an entry missed on a null slot is retried on a later
    /// call.
    /// </summary>
    public void UpdateMyUnitList() {
        for(int i=0;i< Main.m_StackingWindowManager.m_StackCharList.Count; ++i) {
            StackCharInfo pInfo = Main.m_StackingWindowManager.m_StackCharList[i];
            if (pInfo.m_isAddPuzzleCharList == true) continue;

            InMapObject pChar = GetEmptySlot();
            if (pChar != null) {
                pChar.Init(true, "player", (int)pInfo.m_ArmyType, 0, 0, pInfo.m_Level);
                pChar.m_DebugLabel.text = string.Format("Lv.{0}", pInfo.m_Level);
                pChar.m_DebugLabel.gameObject.SetActive(true);
                pChar.gameObject.name = string.Format("{0:00000}", m_iExportCnt);
                pChar.gameObject.SetActive(true);
                pChar.StackCharIndex = pInfo.m_StackCharIndex;
                if(pChar.StackCharIndex == m_LastSpawnCharIndexCnt) {
                    Main.m_CharTalkManager.SetTalk(CharTalkType.PUZZLE_INIT, pChar);
                }
                pInfo.m_isAddPuzzleCharList = true;
                m_iExportCnt++;
            }
        }

        // Asks the grid to lay out the newly enabled slots.
        m_Grid.repositionNow = true;
    }

    /// <summary>
    /// Searches enabled and disabled slots alike.
    /// </summary>
    public InMapObject FindSpawnIndex(int _StackCharIndex) {
        for(int i=0;i< m_SlotList.Count; ++i) {
            if(m_SlotList[i].StackCharIndex == _StackCharIndex) {
                return m_SlotList[i];
            }
        }
        return null;
    }

    public void ShowStartBtn(bool isShow) {
        m_StartBtnObj.SetActive(isShow);
    }

    public void OpenWindow() {
        // Floor 3 or below hides the clear item, and floor 4 or below hides the rainbow item; on
        // floor 4 only the clear item is offered, and from floor 5 both are.
        if (Main.m_Stage.GetCurStageTable().m_Floor <= 3) {
            m_ClearItemCheckBox.gameObject.SetActive(false);
        } else {
            m_ClearItemCheckBox.gameObject.SetActive(true);
        }

        if (Main.m_Stage.GetCurStageTable().m_Floor <= 4) {
            m_RainbowItemCheckBox.gameObject.SetActive(false);
        } else {
            m_RainbowItemCheckBox.gameObject.SetActive(true);
        }

        m_iExportCnt = 0;
        m_MainPanel.BringIn();
        ShowStartBtn(false);
        m_pBoardController.gameObject.SetActive(true);
        m_pBoardController.Reset();
        ResetClearItem();
        ResetRainbowItem();
    }

    /// <summary>
    /// The StackCharInfo flags stay set, so a later UpdateMyUnitList adds only characters that were
    /// not placed before.
    /// </summary>
    public void CloseWindow() {
        m_pBoardController.gameObject.SetActive(false);
        ClearList();
        m_MainPanel.Dismiss();
    }

    public void UpdateWindow() {
        UpdateMyUnitList();
    }
}
