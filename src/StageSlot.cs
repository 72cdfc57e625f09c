using UnityEngine;

/// <summary>
/// One stage in the stage list: its floor, and whether it is open (up to one past the last
/// cleared floor).
/// </summary>
public class StageSlot : MonoBehaviour
{
	public UILabel m_FloorLabel;
	public GameObject m_LockObj;
	private StageStateTable m_pSST;

	public void SetData(StageStateTable _pSST)
	{
		m_pSST = _pSST;
		m_FloorLabel.text = string.Format("{0} Floor", m_pSST.m_Floor);
		m_LockObj.SetActive(m_pSST.m_Floor > Main.m_UserData.m_LastClearStageIndex + 1);
	}
}
