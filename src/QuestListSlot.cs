/*
 * Fills one quest-list row from a QuestTable: SetData writes the texts, the required item, the
 * progress and the rewards. The two click handlers open the quest window, passing true from the
 * tab and false from the reward button.
 */
using UnityEngine;
public class QuestListSlot : MonoBehaviour
{
	[HideInInspector]
	public bool m_isUse;

	public QuestTable m_pQST;
	public UISprite m_OrderMasterSprite;	// 의뢰인 스프라이트
	public UILabel m_FloorNumLabel;			// 층수
	public UILabel m_QuestNameLabel;		// 퀘스트 타이틀
	public UILabel m_QuestExpLabel;			// 퀘스트 설명

	public RequiredItemUI m_RequiredItemUI;

	public GameObject m_ProgressSpriteObj;	// 슬라이드 받는 조건 표시용

	public UILabel m_RewardGoldCntLabel;	// 골드 보상값
	public GameObject m_RewardRubyRoot;		// 루비 보상
	public UILabel m_RewardRubyCnt;			// 루비 개수
	public GameObject m_GetRewardBtnRoot;	// 보상 받기 버튼
	public UILabel m_GetRewardBtnTxt;

	public UILabel m_ProgressTxt;

	void ClickTab()
	{
		Main.m_NPCNotice.OpenQuestWindow(m_pQST, true);
	}

	void ClickGetReward()
	{
		Main.m_NPCNotice.OpenQuestWindow(m_pQST, false);
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetData(QuestTable _QstTable)
	{
		// The fixed button and progress captions come from ErrorList text ids.
		m_GetRewardBtnTxt.text = ErrorList.GetErrorText(7545);
		m_ProgressTxt.text = ErrorList.GetErrorText(504);

		m_pQST = _QstTable;

		// NPCIndex is padded to two digits, so 3 gives "ui_quest_npc_03".
		m_OrderMasterSprite.spriteName = string.Format("ui_quest_npc_{0:00}", m_pQST.NPCIndex);
		m_FloorNumLabel.text = string.Format("F{0}", m_pQST.QuestStartFloor);
		m_QuestNameLabel.text = string.Format("{0}", m_pQST.QuestTitle);
		m_QuestExpLabel.text = string.Format("{0}", m_pQST.QuestText);

		// Progress is m_QuestState minus one; a state of 4 with 5 needed shows "3/5", and the same
		// comparison below decides whether the reward button appears.
		m_RequiredItemUI.m_ItemCnt.text = string.Format("{0}/{1}", m_pQST.m_QuestState - 1, m_pQST.m_NeedItems.m_Cnt);

		QuestItemTable QIT = Main.m_GameTableManager.Find_QIT_Table(m_pQST.m_NeedItems.m_Index);
		if (QIT != null)
		{
			m_RequiredItemUI.m_ItemSprite.spriteName = string.Format("{0}", QIT.ItemSpriteFileName);
			m_RequiredItemUI.m_ItemSprite.gameObject.SetActive(true);
		}
		else
		{
			m_RequiredItemUI.m_ItemSprite.gameObject.SetActive(false);
		}

		// The required-item panel shows only for GETITEM, Kill_Boss and CALLBOSS quests, and its
		// icon only for GETITEM, overriding the table lookup above.
		if (m_pQST.QuestType != (int)QuestType.GETITEM && m_pQST.QuestType != (int)QuestType.Kill_Boss  && m_pQST.QuestType != (int)QuestType.CALLBOSS)
		{
			m_RequiredItemUI.gameObject.SetActive(false);
		}
		else
		{
			m_RequiredItemUI.gameObject.SetActive(true);
			if (m_pQST.QuestType == (int)QuestType.GETITEM)
			{
				m_RequiredItemUI.m_ItemSprite.gameObject.SetActive(true);
			}
			else
			{
				m_RequiredItemUI.m_ItemSprite.gameObject.SetActive(false);
			}
		}

		// 슬라이딩바 활성화? 혹은 잠금? or 클리어?
		if (m_pQST.m_QuestState - 1 >= m_pQST.m_NeedItems.m_Cnt)
		{
			// 슬라이드바 비활성화 및 퀘스트 클리어보상 받기 버튼 활성화
			m_ProgressSpriteObj.SetActive(false);
			m_GetRewardBtnRoot.SetActive(true);
		}
		else
		{
			// 슬라이드 바 활성화
			m_ProgressSpriteObj.SetActive(true);
			m_GetRewardBtnRoot.SetActive(false);
		}

		// N0 adds group separators, so 12000 shows as "12,000" in an English culture.
		m_RewardGoldCntLabel.text = string.Format("{0:N0}", m_pQST.RewardGold);

		// A RewardRuby of -1 means no ruby reward and hides that part.
		if (m_pQST.RewardRuby != -1)
		{
			m_RewardRubyCnt.text = string.Format("x{0}", m_pQST.RewardRuby);
			m_RewardRubyRoot.SetActive(true);
		}
		else
		{
			m_RewardRubyRoot.SetActive(false);
		}
	}
}
