using UnityEngine;

/// <summary>
/// The NPC's line beside the stage list: the request text of the quest waiting on the next floor.
/// </summary>
public class NPCLineManager : MonoBehaviour
{
	public UILabel m_LineLabel;

	public void UpdateWindow()
	{
		QuestTable pQST = Main.m_GameTableManager.Find_QST_Table_StartFloor(Main.m_UserData.m_LastClearStageIndex + 1);
		if (pQST != null)
			m_LineLabel.text = pQST.RequestText;
		else
			m_LineLabel.text = string.Empty;
	}
}
