/*
 * Game-over screen. InitGUI runs only once; it finds the panel and labels and binds the retry and
 * lobby buttons by method name. OpenWindow fills in the gold and brings the panel in. Each button
 * dismisses the panel after it goes to the lobby or reopens the current stage.
 */
using UnityEngine;

public class GameOverWindow : MonoBehaviour
{
	private NGUI_MyPanelManager m_MainPanel;
	private UILabel m_GoldLabel;
	private UILabel m_BossCallPriceLabel;
	private bool m_InitGUI = false;

	public void InitGUI()
	{
		if(m_InitGUI == true)										return ;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(2100);
		NGUI_IDManager.SetButtonEvent(2101, gameObject, "ClickRetryThisStage");
		NGUI_IDManager.SetButtonEvent(2102, gameObject, "ClickGoLobby");
		m_GoldLabel = NGUI_IDManager.FindInID<UILabel>(2103);
		m_BossCallPriceLabel = NGUI_IDManager.FindInID<UILabel>(2104);
	}

	private void ClickGoLobby()
	{
		Main.m_Lobby.SetState(LOBBYSTATE.LOBBY);
		CloseWindow();
	}
	
	private void ClickRetryThisStage()
	{
		Main.m_TowerWindowManager.ReOpenCurStage();
		CloseWindow();
	}
	
	public void OpenWindow(StageClearData _pData)
	{
		// N0 adds group separators with no decimals, so 12345 shows as 12,345.
		m_GoldLabel.text = string.Format("{0:N0}", _pData.m_iObtainedGold);
		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		m_MainPanel.Dismiss();
	}
}
