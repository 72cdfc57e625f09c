/*
 * Account-creation form. ClickCreateID starts a coroutine that sends the ID, password, nickname
 * and email through the server layer, and m_SentCreateIDPacket blocks a second request until it
 * finishes. RES_CreateID turns the server's result code into a message box and, on success, closes
 * the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class CreateIDWindow : MonoBehaviour 
{
	private NGUI_MyPanelManager m_MainPanel;
	
	private UIInput m_IDInputBox;
	private UIInput m_PWInputBox;
	private UIInput m_EmailInputBox;
	private UIInput m_NickNameInputBox;
	
	bool m_InitGUI = false;
	
	bool m_SentCreateIDPacket;

	public void InitGUI()
	{
	
	}
	
	
	private void ClickLogin()
	{
		print("ClickLogin");
		Main.m_Lobby.ClickLogin();
	}
	
	public string GetID()
	{
		return m_IDInputBox.text;
	}
	public string GetPW()
	{
		return m_PWInputBox.text;
	}
	public string GetEmail()
	{
		return m_EmailInputBox.text;
	}
	public string GetNickName()
	{
		return m_NickNameInputBox.text;
	}
	public void ClickCreateID()
	{
		if (m_SentCreateIDPacket == false)
			StartCoroutine(SendAndReceive_CreateIDPacket());
	}
	IEnumerator SendAndReceive_CreateIDPacket() // create id packet process
	{
		// Set before the request yields and cleared only after it completes, so repeated clicks
		// during the round trip start nothing.
		m_SentCreateIDPacket = true;

		yield return StartCoroutine(Main.m_PHPServerLayer.REQ_CreateID(GetID(), GetPW(), GetNickName(), GetEmail()));
		
		if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
		{
		}

		m_SentCreateIDPacket = false;
	}

	public string RES_CreateID(string _Result, string _text)
	{
		switch (_Result)
		{
		case "0":
		case "2":
			Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "계정 생성 실패 " + _Result);
			break;
		case "3":
			Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "사용중인 ID 입니다.");
			break;
		case "1":
		{
			
			// The success payload splits into records on '&' and fields on '`'. The loop stops one
			// short of the last piece, and each record it reads needs at least four fields or
			// indexing throws.
			string[] raw = _text.Split('&');
			
			string[][] data = new string[raw.Length][];
			
			for (int i = 0; i < raw.Length; ++i)
			{
				data[i] = raw[i].Split('`');
			}
			
			

			for (int i = 0; i < data.Length - 1; ++i)
			{
				string DB_ID = data[i][0];
				string DB_PassWord = data[i][1];
				string DB_NickName = data[i][2];
				string DB_Email = data[i][3];
			}

			CloseWindow();

			Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "계정이 생성되었습니다.");

		}
			break;
		default:
			break;
		}
		
		return _Result;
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
