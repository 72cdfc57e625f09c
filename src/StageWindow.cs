/*
 * Holds the stage panel with its two scroll bars, tower bottom image and floor label. InitGUI
 * looks these up once by ID and must run before the other methods use them.
 */
using UnityEngine;

public class StageWindow : MonoBehaviour
{

	NGUI_MyPanelManager m_MainPanel = null;
	
	UIScrollBar m_StageScrollBar = null;
	
	public ARMYTYPE m_CurRespawnArmyType = ARMYTYPE.KNIGHT;

	[HideInInspector]
	public UIScrollBar m_StageScrollBar_BgOnly = null;

	bool m_InitGUI = false;

	GameObject m_TowerFloorImageObj = null;
	UILabel m_CurFloorNumLabel = null;

	public void InitGUI()
	{
		if( m_InitGUI )		return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 1800 );
		m_StageScrollBar = NGUI_IDManager.FindInID<UIScrollBar>( 1802 );
		m_StageScrollBar_BgOnly = NGUI_IDManager.FindInID<UIScrollBar>( 1803 );

		m_TowerFloorImageObj = NGUI_IDManager.FindInID<Transform>( 1804 ).gameObject;
		m_CurFloorNumLabel = NGUI_IDManager.FindInID<UILabel>( 1805 );
	}

	public void ShowTowerBottom( bool _isShow )
	{
		m_TowerFloorImageObj.SetActive( _isShow );
	}
	/// <summary>
	/// Does nothing if the panel is already open. Otherwise it sets the floor label from the
	/// current stage table, when there is one, and brings the panel in.
	/// </summary>
	public void OpenWindow()
	{
		if( m_MainPanel.m_isOpen )		return;

		if( Main.m_Stage.m_CurSST != null )
		{
			m_CurFloorNumLabel.text = string.Format( "[FFE05E]{0}[-] Floor", Main.m_Stage.m_CurSST.m_Floor );
		}

		m_MainPanel.BringIn();
	}
	public void CloseWindow()
	{		
		m_MainPanel.Dismiss();
	}
}
