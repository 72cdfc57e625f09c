/*
 * One quest row: SetData stores the quest and shows "F.<start floor> <text>", and ClickBtn opens
 * that quest's window.
 */
using UnityEngine;
public class NPCQuestListSlot : MonoBehaviour
{
	[HideInInspector]
	public bool m_isUse;

	public QuestTable m_pQST;
	public UILabel m_QuestNameLabel;

	public void SetData(QuestTable _QstTable)
	{
		m_pQST = _QstTable;

		m_QuestNameLabel.text = string.Format("F.{0} {1}", m_pQST.QuestStartFloor, m_pQST.QuestText);
	}

	public void ClickBtn()
	{
		Main.m_NPCNotice.OpenQuestWindow(m_pQST, true);
	}
}
