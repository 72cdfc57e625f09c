/*
 * Shows one quest's rewards. InitGUI must run once first, because it resolves the labels and binds
 * the close button. OpenWindow then looks up the quest entry by index, fills the labels through
 * UpdateWindow and brings the panel in.
 */
using UnityEngine;

public class QuestRewardWindow : MonoBehaviour {
    private NGUI_MyPanelManager m_MainPanel;

    private UILabel m_LvLabel;
    private UILabel m_QuestNameLabel;
    private UILabel m_RewardGoldCntLabel;

    public GameObject m_RewardRubyRoot;
    public UILabel m_RewardRubyCnt;

    private bool m_isVisible = false;

    private QuestTable m_pQST;

    private bool m_InitGUI;
    public void InitGUI() {
        if (m_InitGUI)
            return;
        m_InitGUI = true;
        m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>((int)NGUI_IDList.idList.iPanelManager_QuestRewardWindowPanel);
        m_LvLabel = NGUI_IDManager.FindInID<UILabel>((int)NGUI_IDList.idList.iLabel_QuestRewardWindowLvLabel);
        m_QuestNameLabel = NGUI_IDManager.FindInID<UILabel>((int)NGUI_IDList.idList.iLabel_QuestRewardWindowQuestNameLabel);
        m_RewardGoldCntLabel = NGUI_IDManager.FindInID<UILabel>((int)NGUI_IDList.idList.iLabel_QuestRewardWindowRewardGoldCntLabel);

        m_RewardRubyRoot = NGUI_IDManager.FindInID<Transform>((int)NGUI_IDList.idList.iROOT_QuestRewardWindowRewardRubyRoot).gameObject;
        m_RewardRubyCnt = NGUI_IDManager.FindInID<UILabel>((int)NGUI_IDList.idList.iLabel_QuestRewardWindowRewardRubyCntLabel);

        NGUI_IDManager.SetButtonEvent((int)NGUI_IDList.idList.iButtonImage_QuestWindowCloseButton, gameObject, "CloseWindow");
    }

    /// <summary>
    /// Reads m_pQST, so it must follow a successful lookup in OpenWindow. Gold uses the N0 format,
    /// which groups thousands and drops decimals, so 12500 shows as "12,500" under an English
    /// culture. A RewardRuby of -1 hides the ruby row; any other value, such as 5, shows as "x5".
    /// </summary>
    void UpdateWindow() {
        bool isClear = false;
        if (m_pQST.m_QuestState - 1 >= m_pQST.m_NeedItems.m_Cnt) {
            isClear = true;
        }

        m_LvLabel.text = string.Format("F.{0}", m_pQST.QuestStartFloor);
        m_QuestNameLabel.text = string.Format("{0}", m_pQST.QuestTitle);
        m_RewardGoldCntLabel.text = string.Format("{0:N0}", m_pQST.RewardGold);

        if (m_pQST.RewardRuby != -1) {
            m_RewardRubyCnt.text = string.Format("x{0}", m_pQST.RewardRuby);
            m_RewardRubyRoot.SetActive(true);
        }
        else {
            m_RewardRubyRoot.SetActive(false);
        }
    }

    /// <summary>
    /// An index with no table entry returns at once, leaving the panel and the earlier quest
    /// untouched.
    /// </summary>
    public void OpenWindow(int _QuestIndex) {
        m_pQST = Main.m_GameTableManager.Find_QST_Table(_QuestIndex);
        if (m_pQST == null)
            return;
        UpdateWindow();
        m_MainPanel.BringIn();
        m_isVisible = true;
    }

    public void CloseWindow() {
        m_MainPanel.Dismiss();
        m_isVisible = false;
    }
}
