/*
 * Pause menu. InitGUI runs only once; it finds the panel and binds the continue, option and lobby
 * buttons to these methods by name, so a renamed method would stop its button from working.
 * InitGUI must run before the window is opened or closed.
 */
using UnityEngine;

public class FauseWindow : MonoBehaviour
{
	private GameObject m_MainPanel;
	public bool m_isVisible = false;
	private bool m_InitGUI = false;
	
	public void InitGUI()
	{
		if(m_InitGUI == true)										return ;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<Transform>(5900).gameObject;

		NGUI_IDManager.SetButtonEvent(5902, gameObject, "ClickContinue");
		NGUI_IDManager.SetButtonEvent(5903, gameObject, "ClickOption");
		NGUI_IDManager.SetButtonEvent(5904, gameObject, "ClickGoLobby");
	}
	
	private void ClickRetry()
	{
		Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
		Main.m_Stage.SetPlay(false);
		CloseWindow();

		if(Main.m_TowerManager.isExistUnLockTower() == true)		Main.m_TowerWindowManager.SetState(TowerState.UNLOCKEVENT);
	}

	public void ClickOption()
	{
		Main.m_OptionWindow.OpenWindow();
	}

	private void ClickGoLobby()
	{
		Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
		Main.m_Stage.SetPlay(false);

		CloseWindow();
		
		if(Main.m_TowerManager.isExistUnLockTower() == true)		Main.m_TowerWindowManager.SetState(TowerState.UNLOCKEVENT);
	}
	
	private void ClickContinue()
	{	
		// Continuing puts the stage back in the room state it had before the pause.
		Main.m_Stage.m_RoomState = Main.m_Stage.m_PauseLastState;
		CloseWindow();
	}
	
	public void OpenWindow()
	{
		m_MainPanel.SetActive(true);
		m_isVisible = true;
	}

	public void CloseWindow()
	{
		m_isVisible = false;
		// Normal game speed comes back whichever button closes the menu.
		Time.timeScale = 1f;
		
		m_MainPanel.SetActive(false);
	}
}
