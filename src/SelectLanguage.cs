/*
 * Shows a language picker panel. Its three language buttons each write a language index into the
 * shared user data, and its OK button closes the panel only after an index other than -1 has been
 * stored. courtnSelectLanguage lets a calling coroutine wait until OK has been accepted. If OK is
 * accepted while the options window is visible, a language-change request goes to the server, and
 * RES_ChangeLanguage handles the result code.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;



using UnityEngine;


public class SelectLanguage : MonoBehaviour
{
    bool m_InitGUI = false;

    UIPanel m_MainPanel;

    /// <summary>
    /// Set only by ClickOK and never reset here, so after the first accepted OK,
    /// courtnSelectLanguage finishes at once.
    /// </summary>
    bool m_isOK = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitGUI()
    {
        if (m_InitGUI)
            return;

        m_InitGUI = true;
        m_MainPanel = NGUI_IDManager.FindInID<UIPanel>(8100);

        NGUI_IDManager.SetButtonEvent(8101, gameObject, "ClickKor");
        NGUI_IDManager.SetButtonEvent(8102, gameObject, "ClickEng");
        NGUI_IDManager.SetButtonEvent(8103, gameObject, "ClickJap");
        NGUI_IDManager.SetButtonEvent(8104, gameObject, "ClickOK");
    }

    public void OpenWindow()
    {
        m_MainPanel.gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        m_MainPanel.gameObject.SetActive(false);
    }

    void ClickKor()
    {
        Main.m_UserData.m_SelectedLanguageIndex = (int)LanguageType.Kor;
    }

    void ClickEng()
    {
        Main.m_UserData.m_SelectedLanguageIndex = (int)LanguageType.Eng;
    }
    
    void ClickJap()
    {
        Main.m_UserData.m_SelectedLanguageIndex = (int)LanguageType.Jap;
    }

    void ClickOK()
    {
        // -1 means no language has been chosen yet, so OK does nothing until a language button has
        // been pressed.
        if(Main.m_UserData.m_SelectedLanguageIndex != -1)
        {
            m_isOK = true;
            CloseWindow();

            // The change is sent to the server only when the picker was opened with the options
            // window showing. Otherwise the choice stays in local user data.
            if(Main.m_OptionWindow.m_isVisible)
                StartCoroutine(Main.m_PHPServerLayer.co_REQ_ChangeLanguage());
        }
    }

    public IEnumerator courtnSelectLanguage()
    {
        while(!m_isOK)
        {
            // Checks the flag every 0.1 seconds instead of every frame.
            yield return new WaitForSeconds(0.1f);
        }

        yield return null;
    }
    
    public string RES_ChangeLanguage(string _Result, string _text)
    {
        // Returns _Result unchanged. "0" posts a failure message box, "2" does nothing, and "1"
        // only splits the text into records and fields.
        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, ("언어변경 실패"));
                break;
            case "2":

                break;
            case "1":
                string[] temp = _text.Split('&');
                string[][] tempr = new string[temp.Length][];

                for (int i = 0; i < temp.Length; ++i)
                {
                    tempr[i] = temp[i].Split('`');
                }

                break;
            default:
                break;
        }

        return _Result;
    }
}
