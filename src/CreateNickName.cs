/*
 * Shows a nickname entry panel, sends the typed name to the server and lets the login flow wait
 * until the server confirms it. ClickOK starts SendCreateNickName, and m_isSendMessage keeps it to
 * one request at a time. RES_CreateName stores the returned name, closes the panel and sets
 * m_CreateNameComplete, which courtnCreateNickName polls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateNickName : MonoBehaviour {

	bool m_InitGUI;

	NGUI_MyPanelManager m_MainPanel;


	UIInput m_NameInput;

	bool m_CreateNameComplete = false;


	bool m_isSendMessage = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitGUI(){

		if(m_InitGUI)
			return;

		m_InitGUI = true;
	

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>(8200);


		m_NameInput = NGUI_IDManager.FindInID<UIInput>(8201);
		
		NGUI_IDManager.SetButtonEvent(8203,gameObject,"ClickOK");

	}

	public void OpenWindow()
	{
		m_MainPanel.BringIn();
	}

	public void CloseWindow()
	{
		m_MainPanel.Dismiss();
	}
	
	private void ClickOK(){

		// Ignores clicks while a request is still pending.
		if(m_isSendMessage)
			return;




		// An empty input sends nothing and leaves the flag clear.
		if(m_NameInput.text!=string.Empty){

			m_isSendMessage = true;
			StartCoroutine(SendCreateNickName(m_NameInput.text));
		}
	}
	
	
	/// <summary>
    ///닉네임 만들기
	/// </summary>

    public IEnumerator SendCreateNickName(string _StrNickName)
    {
        yield return StartCoroutine(Main.m_PHPServerLayer.REQ_CreateNickName(_StrNickName));

        if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
        {

        }

        // Clearing the flag after the reply lets a later click send again, for example after a
        // rejected name.
        m_isSendMessage = false;
    }

	public IEnumerator courtnCreateNickName()
	{

		// Polls every 0.1 seconds until RES_CreateName reports success, then waits a further 0.5
		// seconds before finishing.
		while(m_CreateNameComplete == false)
		{
			
			yield return new WaitForSeconds(0.1f);
		}


		yield return new WaitForSeconds(0.5f);
		
		
		yield return null;
	}


    public string RES_CreateName(string _Result, string _text)
    {

        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "이름 생성 실패");
			break;
			case "2":
				string StrMessage = ErrorList.GetErrorText(216);
				Main.m_NPCNotice.Add_Message(12 ,GameMessageType.NorMessage,StrMessage);			
			break;
            case "1":
                string[] textlist = _text.Split('&');
                string[][] ResultText = new string[textlist.Length][];
                for (int i = 0; i < textlist.Length ; i++)
                {
                    ResultText[i] = textlist[i].Split('`');
                }

                // The last '&' record is skipped; field 1 of each earlier record is the nickname
                // to store.
                for (int i = 0; i < ResultText.Length - 1; i++)
                {

						string StrState = ResultText[i][0];
						string StrNickName = ResultText[i][1];

						Main.m_UserData.SetUserNickName(StrNickName);

                }

				// Closing the window and then setting the flag releases any coroutine waiting in
				// courtnCreateNickName.
				CloseWindow();
				
				m_CreateNameComplete = true;


                break;

        }

        return _Result;
    }
}
