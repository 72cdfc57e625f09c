using UnityEngine;

/// <summary>
/// An NPC's speech box, and the quest window that an NPC opens. The box shows the NPC's face and
/// text; its OK carries out what the message type asks (quit, the store page, the gacha choice, the
/// coupon exchange, the challenge), and its Cancel, shown for choices, only closes. A new message
/// replaces the one on show.
/// </summary>
public class NPCNotice : MonoBehaviour
{
	NGUI_MyPanelManager m_MainPanel;
	UISprite m_FaceSprite;
	UILabel m_MessageLabel;
	GameObject m_OKBtnObj;
	GameObject m_CancelBtnObj;
	GameObject m_GoldBtnObj;
	GameObject m_JewelBtnObj;

	NGUI_MyPanelManager m_QuestPanel;
	UISprite m_QuestNPCSprite;
	UILabel m_QuestFloorLabel;
	UILabel m_QuestTitleLabel;
	UILabel m_QuestTextLabel;
	UILabel m_RewardGoldCntLabel;
	GameObject m_RewardRubyRoot;
	UILabel m_RewardRubyCntLabel;

	GameMessageType m_CurMessageType = GameMessageType.NorMessage;

	QuestTable m_pQST = null;
	bool m_isQuestFromList = false;

	bool m_InitGUI = false;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(9200);
		m_FaceSprite = NGUI_IDManager.FindInID<UISprite>(9201);
		m_MessageLabel = NGUI_IDManager.FindInID<UILabel>(9202);

		NGUI_IDManager.SetButtonEvent(9203, gameObject, "ClickOK");
		NGUI_IDManager.SetButtonEvent(9204, gameObject, "DeleteNpcNoticeMessage");
		NGUI_IDManager.SetButtonEvent(9205, gameObject, "ClickGold");
		NGUI_IDManager.SetButtonEvent(9206, gameObject, "ClickJewel");
		m_OKBtnObj = NGUI_IDManager.FindInID<Transform>(9203).gameObject;
		m_CancelBtnObj = NGUI_IDManager.FindInID<Transform>(9204).gameObject;
		m_GoldBtnObj = NGUI_IDManager.FindInID<Transform>(9205).gameObject;
		m_JewelBtnObj = NGUI_IDManager.FindInID<Transform>(9206).gameObject;

		m_QuestPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(9210);
		m_QuestNPCSprite = NGUI_IDManager.FindInID<UISprite>(9211);
		m_QuestFloorLabel = NGUI_IDManager.FindInID<UILabel>(9212);
		m_QuestTitleLabel = NGUI_IDManager.FindInID<UILabel>(9213);
		m_QuestTextLabel = NGUI_IDManager.FindInID<UILabel>(9214);
		m_RewardGoldCntLabel = NGUI_IDManager.FindInID<UILabel>(9215);
		m_RewardRubyRoot = NGUI_IDManager.FindInID<Transform>(9216).gameObject;
		m_RewardRubyCntLabel = NGUI_IDManager.FindInID<UILabel>(9217);
		NGUI_IDManager.SetButtonEvent(9218, gameObject, "ClickQuestOK");
	}

	/// <summary>
	/// _NPCIndex picks the face sprite, "ui_quest_npc_NN" as in the quest list.
	/// </summary>
	public void Add_Message(int _NPCIndex, GameMessageType _MessageType, string _Message)
	{
		m_CurMessageType = _MessageType;

		m_FaceSprite.spriteName = string.Format("ui_quest_npc_{0:00}", _NPCIndex);
		m_MessageLabel.text = _Message;

		bool isYabawe = (_MessageType == GameMessageType.YABAWE);
		bool isChoice = isYabawe
			|| _MessageType == GameMessageType.ExitGame
			|| _MessageType == GameMessageType.ExchangeCoupon
			|| _MessageType == GameMessageType.ChallengeMode;

		m_OKBtnObj.SetActive(!isYabawe);
		m_GoldBtnObj.SetActive(isYabawe);
		m_JewelBtnObj.SetActive(isYabawe);
		m_CancelBtnObj.SetActive(isChoice);

		m_MainPanel.BringIn();
	}

	public void DeleteNpcNoticeMessage()
	{
		m_MainPanel.Dismiss();
	}

	/// <summary>
	/// The box closes first, so a message that the action sends shows next.
	/// </summary>
	void ClickOK()
	{
		DeleteNpcNoticeMessage();

		switch (m_CurMessageType)
		{
			case GameMessageType.ExitGame:
			case GameMessageType.ExitApp:
				Application.Quit();
				break;
			case GameMessageType.UpdateApp:
				Debug.Log("UpdateApp: the player is sent to the store page to update the app");
				break;
			case GameMessageType.ExchangeCoupon:
				Main.m_CouponWindowManager.StartCoroutine(Main.m_CouponWindowManager.SendExchangeCoupon());
				break;
			case GameMessageType.ChallengeMode:
				Main.m_TowerWindowManager.EnterChallengeMode();
				break;
		}
	}

	void ClickGold()
	{
		StartYabawe(GotchaType.GOLD);
	}

	void ClickJewel()
	{
		StartYabawe(GotchaType.JEWEL);
	}

	void StartYabawe(GotchaType _GotchaType)
	{
		DeleteNpcNoticeMessage();

		Main.m_ItemGotchaWindow.SetGotchaType(_GotchaType);
		Main.m_ItemGotchaWindow.StartYabawe();
	}

	/// <summary>
	/// From the quest list (_isFromList) the window only shows the quest. Otherwise OK acts on it:
	/// an untaken quest, which the stage offers before its puzzle, is taken and the stage moves on
	/// to the puzzle; a complete quest's reward is claimed.
	/// </summary>
	public void OpenQuestWindow(QuestTable _pQST, bool _isFromList)
	{
		m_pQST = _pQST;
		m_isQuestFromList = _isFromList;

		m_QuestNPCSprite.spriteName = string.Format("ui_quest_npc_{0:00}", _pQST.NPCIndex);
		m_QuestFloorLabel.text = string.Format("F.{0}", _pQST.QuestStartFloor);
		m_QuestTitleLabel.text = _pQST.QuestTitle;

		if (_pQST.m_QuestState == 0)
			m_QuestTextLabel.text = _pQST.RequestText;
		else if (Main.m_QuestProcess.isCompleteQuest(_pQST))
			m_QuestTextLabel.text = _pQST.CompleteText;
		else
			m_QuestTextLabel.text = _pQST.QuestText;

		m_RewardGoldCntLabel.text = string.Format("{0:N0}", _pQST.RewardGold);

		// A RewardRuby of -1 means no ruby reward.
		if (_pQST.RewardRuby != -1)
		{
			m_RewardRubyCntLabel.text = string.Format("x{0}", _pQST.RewardRuby);
			m_RewardRubyRoot.SetActive(true);
		}
		else
		{
			m_RewardRubyRoot.SetActive(false);
		}

		m_QuestPanel.BringIn();
	}

	void ClickQuestOK()
	{
		m_QuestPanel.Dismiss();

		if (m_isQuestFromList)
			return;

		if (m_pQST.m_QuestState == 0)
		{
			m_pQST.m_QuestState = 1;
			Main.m_Stage.SetState(GAMEROOMSTATE.PUZZLE);
		}
		else if (Main.m_QuestProcess.isCompleteQuest(m_pQST))
		{
			Main.m_QuestProcess.SendQuestClear(m_pQST);
		}
	}
}
