using UnityEngine;

/// <summary>
/// The modal message box: one text and an OK button that closes it. The map editor's create and
/// delete questions also show Cancel, and their OK runs the map action.
/// </summary>
public class MessageBoxManager : MonoBehaviour
{
	NGUI_MyPanelManager m_MainPanel;
	UILabel m_MessageLabel;
	GameObject m_CancelBtnObj;

	EditMessageType m_CurMessageType = EditMessageType.NorMessage;

	bool m_InitGUI = false;

	public void InitGUI()
	{
		if (m_InitGUI)
			return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(9100);
		m_MessageLabel = NGUI_IDManager.FindInID<UILabel>(9101);

		NGUI_IDManager.SetButtonEvent(9102, gameObject, "ClickOK");
		NGUI_IDManager.SetButtonEvent(9103, gameObject, "CloseWindow");
		m_CancelBtnObj = NGUI_IDManager.FindInID<Transform>(9103).gameObject;
	}

	/// <summary>
	/// A new message replaces the one on show.
	/// </summary>
	public void Add_Message(EditMessageType _MessageType, string _Message)
	{
		m_CurMessageType = _MessageType;
		m_MessageLabel.text = _Message;

		m_CancelBtnObj.SetActive(_MessageType == EditMessageType.CreateMap || _MessageType == EditMessageType.DeleteMap);

		m_MainPanel.BringIn();
	}

	void ClickOK()
	{
		CloseWindow();

		switch (m_CurMessageType)
		{
			case EditMessageType.CreateMap:
				Main.m_MapManager.CreateMap();
				break;
			case EditMessageType.DeleteMap:
				Main.m_MapManager.DeleteMap();
				break;
		}
	}

	void CloseWindow()
	{
		m_MainPanel.Dismiss();
	}
}
