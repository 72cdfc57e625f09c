using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the quests taken and not yet claimed, one QuestListSlot each, cloned from the slot prefab
/// into the grid. A complete quest's slot shows the reward button.
/// </summary>
public class QuestListWindow : MonoBehaviour
{
	NGUI_MyPanelManager m_MainPanel;
	UIGrid m_Grid;
	GameObject m_SlotPrefab;

	List<QuestListSlot> m_SlotList = new List<QuestListSlot>();

	bool m_InitGUI = false;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(9300);
		NGUI_IDManager.SetButtonEvent(9301, gameObject, "CloseWindow");

		m_Grid = NGUI_IDManager.FindInID<UIGrid>(9302);
		m_SlotPrefab = NGUI_IDManager.FindInID<Transform>(9303).gameObject;
	}

	void ClearList()
	{
		for (int i = 0; i < m_SlotList.Count; ++i)
		{
			m_SlotList[i].m_isUse = false;
			m_SlotList[i].gameObject.SetActive(false);
		}
	}

	QuestListSlot GetEmptySlot()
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

		GameObject pClone = NGUITools.AddChild(m_Grid.gameObject, m_SlotPrefab);
		pClone.SetActive(true);
		QuestListSlot pSlot = pClone.GetComponent<QuestListSlot>();
		pSlot.m_isUse = true;
		m_SlotList.Add(pSlot);
		return pSlot;
	}

	public void OpenWindow()
	{
		UpdateWindow();
		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		m_MainPanel.Dismiss();

		Main.m_TowerWindowManager.UpdateFocus();
	}

	public void UpdateWindow()
	{
		ClearList();

		QuestTable[] QST = Main.m_GameTableManager.m_QST;
		for (int i = 0; i < QST.Length; ++i)
		{
			if (QST[i] == null || QST[i].m_QuestState < 1)
				continue;

			GetEmptySlot().SetData(QST[i]);
		}

		m_Grid.repositionNow = true;
	}

	/// <summary>
	/// True when some quest waits for its reward to be claimed.
	/// </summary>
	public bool GetExistCompleteQuest()
	{
		QuestTable[] QST = Main.m_GameTableManager.m_QST;
		for (int i = 0; i < QST.Length; ++i)
		{
			if (QST[i] != null && Main.m_QuestProcess.isCompleteQuest(QST[i]))
				return true;
		}
		return false;
	}
}
