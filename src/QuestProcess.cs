using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps each quest's progress on its QuestTable row. m_QuestState is 0 before the quest is taken,
/// 1 + the count reached while it runs (complete once the count reaches m_NeedItems.m_Cnt), and -1
/// once its reward is claimed (set when the clear is sent). m_NeedItems.m_Index names what a quest
/// counts (a floor, army type, boss, weapon id or quest item; for SetEquipGrade the lowest grade);
/// -1 counts anything.
/// </summary>
public class QuestProcess : MonoBehaviour
{
	QuestTable m_pSentQST = null;

	public bool isCompleteQuest(QuestTable _pQST)
	{
		return _pQST.m_QuestState >= 1 && _pQST.m_QuestState - 1 >= _pQST.m_NeedItems.m_Cnt;
	}

	bool isRunningQuest(QuestTable _pQST, QuestType _QuestType)
	{
		return _pQST != null && _pQST.QuestType == (int)_QuestType && _pQST.m_QuestState >= 1 && !isCompleteQuest(_pQST);
	}

	/// <summary>
	/// Adds _Cnt to every running quest of the type whose need index is _NeedIndex; a hook with no
	/// index passes -1. The count stops at the quest's need count.
	/// </summary>
	void AddQuestCount(QuestType _QuestType, int _NeedIndex, int _Cnt)
	{
		QuestTable[] QST = Main.m_GameTableManager.m_QST;
		for (int i = 0; i < QST.Length; ++i)
		{
			QuestTable pQST = QST[i];
			if (!isRunningQuest(pQST, _QuestType))
				continue;
			if (_NeedIndex != -1 && pQST.m_NeedItems.m_Index != -1 && pQST.m_NeedItems.m_Index != _NeedIndex)
				continue;

			pQST.m_QuestState = Mathf.Min(pQST.m_QuestState + _Cnt, pQST.m_NeedItems.m_Cnt + 1);
		}
	}

	public void QuestRequirment_InGame_ExportArmy(ARMYTYPE _ArmyType, int _Level)
	{
		AddQuestCount(QuestType.ARMYTYPE, (int)_ArmyType, 1);
	}

	public void QuestRequirment_InGame_CallBoss(int _BossIndex)
	{
		AddQuestCount(QuestType.CALLBOSS, _BossIndex, 1);
	}

	public void QuestRequirment_InGame_KillBoss(int _Type)
	{
		AddQuestCount(QuestType.Kill_Boss, _Type, 1);
	}

	public void QuestRequirment_InGame_StageClear(int _Floor)
	{
		AddQuestCount(QuestType.STAGECLEAR, _Floor, 1);
	}

	/// <summary>
	/// Each star won counts one.
	/// </summary>
	public void QuestRequirment_InGame_GetStageClearCoupon(int _StarCnt)
	{
		AddQuestCount(QuestType.Get_StageClearCoupon, -1, _StarCnt);
	}

	/// <summary>
	/// Each running item quest drops its item here with its drop percent, and the drop counts.
	/// </summary>
	public void QuestRequirment_InGame_DropQuestItem(Vector3 _Position)
	{
		QuestTable[] QST = Main.m_GameTableManager.m_QST;
		for (int i = 0; i < QST.Length; ++i)
		{
			QuestTable pQST = QST[i];
			if (!isRunningQuest(pQST, QuestType.GETITEM))
				continue;
			if (Random.Range(0, 100) >= pQST.m_NeedItems.m_DropPercent)
				continue;

			Main.m_EnemyDieDropItemManager.CreateEnemyDieDropItem(DropItemType.ITEM, pQST.m_NeedItems.m_Index, _Position);
			pQST.m_QuestState++;
		}
	}

	public void QuestRequirment_Lobby_Yabawe()
	{
		AddQuestCount(QuestType.YABAWE, -1, 1);
	}

	public void QuestRequirment_Lobby_ExchangeCoupon()
	{
		AddQuestCount(QuestType.ExchangeCoupon, -1, 1);
	}

	public void QuestRequirment_Lobby_UpgradeStat()
	{
		AddQuestCount(QuestType.UpgradeStat, -1, 1);
	}

	public void QuestRequirment_Lobby_BuyChickenCoupon()
	{
		AddQuestCount(QuestType.BUY_CHICKEN_COUPON, -1, 1);
	}

	public void QuestRequirment_Lobby_WeaponUpgrade()
	{
		AddQuestCount(QuestType.WEAPON_UPGRADE, -1, 1);
	}

	public void QuestRequirment_Lobby_SetEquip(WeaponItem _pWeaponItem)
	{
		AddQuestCount(QuestType.SETEQUIP, _pWeaponItem.m_pWPT.weapon_id, 1);
	}

	/// <summary>
	/// Counts when the weapon's grade is at least the quest's need index.
	/// </summary>
	public void QuestRequirment_Lobby_SetEquipGrade(WeaponItem _pWeaponItem)
	{
		int iGrade = CommonFuctions.GetItemGrade(_pWeaponItem.m_MultipleAddValue);

		QuestTable[] QST = Main.m_GameTableManager.m_QST;
		for (int i = 0; i < QST.Length; ++i)
		{
			QuestTable pQST = QST[i];
			if (isRunningQuest(pQST, QuestType.SetEquipGrade) && iGrade >= pQST.m_NeedItems.m_Index)
				pQST.m_QuestState++;
		}
	}

	/// <summary>
	/// Every quest row as "index:state", joined by ',', in table order; for example "0:-1,1:3,2:0".
	/// LoadDBQeustState reads it back.
	/// </summary>
	public string GetQuestClearData()
	{
		string strData = string.Empty;

		QuestTable[] QST = Main.m_GameTableManager.m_QST;
		for (int i = 0; i < QST.Length; ++i)
		{
			if (QST[i] == null)
				continue;
			if (strData.Length > 0)
				strData += ",";
			strData += string.Format("{0}:{1}", QST[i].index, QST[i].m_QuestState);
		}
		return strData;
	}

	/// <summary>
	/// Reads what GetQuestClearData wrote; quests it does not name start at 0, so an empty string
	/// (a new user) leaves every quest untaken.
	/// </summary>
	public void LoadDBQeustState(string _strData)
	{
		QuestTable[] QST = Main.m_GameTableManager.m_QST;
		for (int i = 0; i < QST.Length; ++i)
		{
			if (QST[i] != null)
				QST[i].m_QuestState = 0;
		}

		if (_strData == string.Empty)
			return;

		string[] Pairs = _strData.Split(',');
		for (int i = 0; i < Pairs.Length; ++i)
		{
			string[] Pair = Pairs[i].Split(':');
			QuestTable pQST = Main.m_GameTableManager.Find_QST_Table(int.Parse(Pair[0]));
			if (pQST != null)
				pQST.m_QuestState = int.Parse(Pair[1]);
		}
	}

	/// <summary>
	/// Claims the reward of a complete quest ("questclear").
	/// </summary>
	public void SendQuestClear(QuestTable _pQST)
	{
		StartCoroutine(SendAndReceive_QuestClearPacket(_pQST));
	}

	IEnumerator SendAndReceive_QuestClearPacket(QuestTable _pQST)
	{
		m_pSentQST = _pQST;

		yield return StartCoroutine(Main.m_PHPServerLayer.REQ_QuestUpdateOrClear(_pQST));

		if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
		{
		}
	}

	/// <summary>
	/// Reply "questclear?1&amp;questIndex`gold`jewel&amp;" with the totals after the reward; "2"
	/// means the quest was already claimed. On a failure the quest goes back to complete, so its
	/// reward can be claimed again.
	/// </summary>
	public string RES_QuestClear(string _Result, string _text)
	{
		switch (_Result)
		{
			case "1":
				string[] Rows = _text.Split('&');
				string[][] Cells = new string[Rows.Length][];
				for (int i = 0; i < Rows.Length; i++)
					Cells[i] = Rows[i].Split('`');

				for (int i = 0; i < Cells.Length - 1; i++)
				{
					int iQuestIndex = int.Parse(Cells[i][0]);
					Main.m_UserData.m_GoldController.SetValue(long.Parse(Cells[i][1]));
					Main.m_UserData.m_JewelController.SetValue(long.Parse(Cells[i][2]));

					Main.m_QuestRewardWindow.OpenWindow(iQuestIndex);
				}
				break;
			case "2":
				break;
			default:
				m_pSentQST.m_QuestState = m_pSentQST.m_NeedItems.m_Cnt + 1;
				Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "퀘스트 완료 실패");
				break;
		}

		Main.m_QuestListWindow.UpdateWindow();
		Main.m_TowerWindowManager.UpdateFocus();

		return _Result;
	}
}
