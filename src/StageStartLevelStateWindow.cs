/*
 * Shows a start panel whose one button switches the stage into the playing state and then hides
 * the panel. InitGUI must run first, because OpenWindow and CloseWindow use the panel it looks up.
 */
using UnityEngine;

public class StageStartLevelStateWindow : MonoBehaviour
{

	NGUI_MyPanelManager m_MainPanel 	= null;

	Level3Slot[] m_Level3Slot = null;

	bool m_InitGUI = false;

	public void InitGUI()
	{
		if( m_InitGUI )		return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 4300 );
		NGUI_IDManager.SetButtonEvent( 4301, gameObject, "ClickGameStart" );
	}
	 
	

	void ClickGameStart()
	{
		Main.m_Stage.SetState( GAMEROOMSTATE.PLAYING );
		CloseWindow();
	}
	public void OpenWindow()
	{
		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		m_MainPanel.Dismiss();
	}
	
}
