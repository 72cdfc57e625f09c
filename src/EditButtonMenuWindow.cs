/*
 * Map-editor menu bar. InitGUI finds the panel and binds each button ID to a handler by method
 * name. The handlers forward to the map manager, the stage or the message box. New-map and
 * delete-map go through confirmation messages instead of acting directly.
 */
using UnityEngine;

public class EditButtonMenuWindow : MonoBehaviour 
{
	bool m_InitGUI = false;
	private NGUI_MyPanelManager m_MainPanel;
	private UILabel m_CurMapNameLabel;
	
	// Use this for initialization
	void Start () 
	{
	    
	}

	public void InitGUI()
	{
		// Runs once; OpenWindow, CloseWindow and SetCurMapNameLabel need the panel and label found
		// here.
		if (m_InitGUI) return;
		m_InitGUI = true;
		
		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(1100);

		// Handler names are passed as strings and must match the methods below exactly.
		NGUI_IDManager.SetButtonEvent(1108, this.gameObject, "ClickNewMap");
		NGUI_IDManager.SetButtonEvent(1101, this.gameObject, "ClickOpenMap");
		NGUI_IDManager.SetButtonEvent(1102, this.gameObject, "ClickSaveMap");
		NGUI_IDManager.SetButtonEvent(1103, this.gameObject, "ClickEditMapProperty");
		NGUI_IDManager.SetButtonEvent(1104, this.gameObject, "ClickDeleteMap");
		NGUI_IDManager.SetButtonEvent(1105, this.gameObject, "ClickPlayThisMap");
		NGUI_IDManager.SetButtonEvent(1106, this.gameObject, "ClickPlayFirstMap");
		NGUI_IDManager.SetButtonEvent(1107, this.gameObject, "ClickMapStop");
		NGUI_IDManager.SetButtonEvent(1109, this.gameObject, "ClickSetStartMap");
		NGUI_IDManager.SetButtonEvent(1110, this.gameObject, "ClickExit");

		m_CurMapNameLabel = NGUI_IDManager.FindInID<UILabel>(1180);
	}


	public void SetCurMapNameLabel(string _MapName)
	{
		m_CurMapNameLabel.text = _MapName;
	}

	
	public void OpenWindow()
	{
		m_MainPanel.BringIn();
	}
	
	public void CloseWindow()
	{
		m_MainPanel.Dismiss();	
	}
	
	void ClickExit()
	{
		Main.m_Lobby.SetState(LOBBYSTATE.LOBBY);
	}
	
	void ClickSetStartMap()
	{
		
	}
	
	void ClickNewMap()
	{
		Main.m_MessageBoxManager.Add_Message(EditMessageType.CreateMap, "맵을 새로 생성하시겠습니까?");
	}
	void ClickOpenMap()
	{
		Main.m_MapManager.OpenMapListWindow();
	}
	void ClickSaveMap()
	{
		Main.m_MapManager.SaveMapFile();
	}
	void ClickEditMapProperty()
	{
		Main.m_MapManager.OpenMapPropertyWindow();
	}
	void ClickDeleteMap()
	{
		Main.m_MessageBoxManager.Add_Message(EditMessageType.DeleteMap, "현재 맵을 삭제하시겠습니까?");
		
	}
	void ClickPlayThisMap()
	{
		Main.m_Stage.SetPlay(true);
	}
	void ClickMapStop()
	{
		Main.m_Stage.SetPlay(false);
	}
	void ClickPlayFirstMap()
	{
		// The first map is loaded before play starts, so play runs on map 0 rather than on the map
		// currently open.
		Main.m_MapManager.OpenMap(0);
		Main.m_Stage.SetPlay(true);
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
