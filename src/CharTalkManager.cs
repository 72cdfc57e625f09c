/*
 * Picks character dialogue entries from m_pCTT and shows them. Result messages go on a stage
 * label, an opening line goes over a puzzle character, and periodic automatic chatter runs during
 * the puzzle and play states. Every selection goes through GetLeastUsedCTT, which sorts by use
 * count, so entries rotate. Update counts down a timer; when it expires, UpdataAutoTalk posts
 * lines and returns the delay until the next round. InitGUI must run before a WIN or LOSE talk,
 * since it finds the result label.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharTalkManager : MonoBehaviour
{
	//create charcter talk table list
	public List<CharTalkTable> m_pCTT = new List<CharTalkTable>();

	private UILabel m_StageResultMessageLabel;
	[HideInInspector]
	private float m_MessageShowTime = 2.0f;
	private float m_UpdateAutoTalkLeftTime;

	private bool m_InitGUI = false;
	
	public void InitGUI()
	{
		if (m_InitGUI) return;
		m_InitGUI = true;

		m_StageResultMessageLabel = NGUI_IDManager.FindInID<UILabel>(2029);
	}

	public void SetTalk(CharTalkType _TalkType, InMapObject _pTargetInMapObj = null)
	{
		CharTalkTable pCTT = null;
		switch (_TalkType)
		{
		case CharTalkType.WIN:
			pCTT = GetLeastUsedCTT(CharTalkType.WIN);
			if (pCTT != null)
			{
				m_StageResultMessageLabel.text = pCTT.Talk[0].m_Message;
			}
			break;
		case CharTalkType.LOSE:
			pCTT = GetLeastUsedCTT(CharTalkType.LOSE);
			if (pCTT != null)
			{
				m_StageResultMessageLabel.text = pCTT.Talk[0].m_Message;
			}
			break;
		case CharTalkType.PUZZLE_INIT:
		{
			if (_pTargetInMapObj != null)
			{
				pCTT = GetLeastUsedCTT(CharTalkType.PUZZLE_INIT, _pTargetInMapObj.m_Type);
				if (pCTT != null)
				{
					// Only Talk[0] of the entry is used, shown with zero delay.
					if (pCTT.Talk.Count > 0)
						_pTargetInMapObj.SetTalk(pCTT.Talk[0].m_Message, 0f);
				}
			}
		}
			break;
		}
	}

	public int ListSort(CharTalkTable p1, CharTalkTable p2)
	{
		// Sorts ascending by m_UseCnt. List.Sort is not stable, so equally used entries come out
		// in no fixed order.
		if (p1.m_UseCnt < p2.m_UseCnt)
		{
			return -1;
		}
		else if (p1.m_UseCnt > p2.m_UseCnt)
		{
			return 1;
		}
		
		return 0;
	}

	/// <summary>
	/// Returns the first matching entry after sorting by use count and bumps that count, so
	/// matching lines take turns. Returns null when nothing matches.
	/// </summary>
	private CharTalkTable GetLeastUsedCTT(CharTalkType _TalkType, int _CharType = -1)
	{
		m_pCTT.Sort(ListSort);
		CharTalkTable[] arrCTT = Main.m_GameTableManager.m_CTT;
		for (int i = 0; i < m_pCTT.Count; ++i)
		{
			if (m_pCTT[i] == null)
				continue;

			if (_CharType != -1)
			{
				if (m_pCTT[i].Talk.Count > 0 && m_pCTT[i].talkPlace == (int)_TalkType && m_pCTT[i].Talk[0].m_CharTypeIndex == _CharType)
				{
					m_pCTT[i].m_UseCnt += 1;
					return m_pCTT[i];
				}
			}
			else
			{
				if (m_pCTT[i].talkPlace == (int)_TalkType)
				{
					m_pCTT[i].m_UseCnt += 1;
					return m_pCTT[i];
				}
			}
		}

		return null;
	}


	private float UpdataAutoTalk()
	{
		float maxTime = 2f;

		CharTalkTable pCTT = null;
		LOBBYSTATE vLobbyState = Main.m_Lobby.GetState();
		if (vLobbyState == LOBBYSTATE.STAGE)
		{
			switch (Main.m_Stage.GetState())
			{
				case GAMEROOMSTATE.PUZZLE:
				{
					pCTT = GetLeastUsedCTT(CharTalkType.PUZZLE);
					if (pCTT != null)
					{
						// Line i is shown i × m_MessageShowTime seconds after the first, so the
						// lines play in order on whichever matching character has talked least.
						for (int i = 0; i < pCTT.Talk.Count; ++i)
						{
							InMapObject pTargetInMapObj = Main.m_PuzzleWindowManager.GetLeastTalkedChar(pCTT.Talk[i].m_CharTypeIndex);
							if (pTargetInMapObj != null)
							{
								pTargetInMapObj.SetTalk(pCTT.Talk[i].m_Message, i * m_MessageShowTime);
								maxTime += i * m_MessageShowTime;
							}
						}
					}
				}
					break;
				case GAMEROOMSTATE.PLAYING:
				{
					pCTT = GetLeastUsedCTT(CharTalkType.INGAME);
					if (pCTT != null)
					{
						for (int i = 0; i < pCTT.Talk.Count; ++i)
						{
							InMapObject pTargetInMapObj = Main.m_Stage.GetLeastTalkedChar(pCTT.Talk[i].m_CharTypeIndex);
							if (pTargetInMapObj != null)
							{
								pTargetInMapObj.SetTalk(pCTT.Talk[i].m_Message, i * m_MessageShowTime);
								maxTime += i * m_MessageShowTime;
							}
						}
					}
				}
					break;
			}
		}

		// Integer Random.Range excludes 10, so this adds 2..9 s. E.g. three lines all placed give
		// 2 + 0 + 2 + 4 = 8, so the next round comes 10..17 s later.
		maxTime += Random.Range(2, 10);

		return maxTime;
	}
	
	void Update()
	{
		m_UpdateAutoTalkLeftTime -= Time.deltaTime;
		// The timer starts at zero, so the first Update already triggers a talk round.
		if (m_UpdateAutoTalkLeftTime <= 0f)
		{
			m_UpdateAutoTalkLeftTime = UpdataAutoTalk();
		}
	}
}
