/*
 * Drives an options panel whose panel, buttons, two account-section roots and two sound toggles
 * are looked up by numeric ID in InitGUI, which must run before the other methods because they
 * dereference those references. Option state travels as two comma-joined toggle states, BGM first
 * and effects second: LoadOptionData reads that string and GetOptionData builds it. CloseWindow
 * hides the panel, sends the string to the server only when it differs from the last value the
 * server accepted, and applies the BGM setting. m_isSendMessage is shared by the sign-in and
 * sign-out handlers and the send coroutines, so a pending request makes further taps return early.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;



using UnityEngine;

public class OptionWindow : MonoBehaviour
{
    /// <summary>
    /// Makes InitGUI run once, so repeated calls do not bind the button events a second time.
    /// </summary>
    bool m_InitGUI = false;

    public UIPanel m_MainPanel;
    public bool m_isVisible = false;

    public bool m_isSendMessage = false;
    public bool m_isChangeAccount = false;

    GameObject m_ChangeAccountUIRoot;
    GameObject m_LogOutAccountUIRoot;

    OptionToggleSlot m_BGMSoundToggle;
    OptionToggleSlot m_EffectSoundToggle;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Both getters read the toggles that InitGUI assigns, so they fail with a null reference
    /// before InitGUI has run.
    /// </summary>
    public bool GetFxSoundEnable() { return m_EffectSoundToggle.m_isEnable; }
    public bool GetBGMSoundEnable() { return m_BGMSoundToggle.m_isEnable; }

    public void LoadOptionData(string _strData)
    {
        // An empty string leaves both toggles as they are. A null string passes this check and
        // then throws in Split.
        if (_strData == string.Empty)
            return;

        // For example, "1,0" gives BGM SetEnable(1) and effects SetEnable(0). Fewer than two
        // tokens throws an index error, and a non-numeric token throws in int.Parse.
        string[] tokens = _strData.Split(',');


        m_BGMSoundToggle.SetEnable(int.Parse(tokens[0]));
        m_EffectSoundToggle.SetEnable(int.Parse(tokens[1]));
    }

    /// <summary>
    /// The order, BGM then effects, must match the token order that LoadOptionData expects.
    /// CloseWindow compares the result with the server's stored copy.
    /// </summary>
    public string GetOptionData()
    {
        string strOptionData = string.Empty;

        strOptionData += m_BGMSoundToggle.GetStateString();
        strOptionData += ",";
        strOptionData += m_EffectSoundToggle.GetStateString();
        
        return strOptionData;
    }

    public void InitGUI()
    {
        if (m_InitGUI)
            return;

        m_InitGUI = true;
        m_MainPanel = NGUI_IDManager.FindInID<UIPanel>(8300);

        NGUI_IDManager.SetButtonEvent(8301, gameObject, "CloseWindow"); // CloseButton
        NGUI_IDManager.SetButtonEvent(8302, gameObject, "FaceBookLogin");
        NGUI_IDManager.SetButtonEvent(8305, gameObject, "FaceBookLogout");
        NGUI_IDManager.SetButtonEvent(8306, gameObject, "ChangeLanguage");

        
        // UpdateWindow shows only one of these two roots at a time.
        m_ChangeAccountUIRoot = NGUI_IDManager.FindInID<Transform>(8303).gameObject;
        m_LogOutAccountUIRoot = NGUI_IDManager.FindInID<Transform>(8304).gameObject;

        m_BGMSoundToggle = NGUI_IDManager.FindInID<OptionToggleSlot>(8310);
        m_EffectSoundToggle = NGUI_IDManager.FindInID<OptionToggleSlot>(8311);
    }

    public void ChangeLanguage()
    {
        Main.m_SelectLanguage.OpenWindow();
    }

    public void OpenWindow()
    {
        m_MainPanel.gameObject.SetActive(true);
        m_isVisible = true;            
        // Refreshes the account section on each open, because the login state may have changed
        // while the window was hidden.
        UpdateWindow();
    }

    public void CloseWindow()
    {
        m_MainPanel.gameObject.SetActive(false);
        m_isVisible = false;

        string sendOptionData = GetOptionData();
        // The stored server copy changes only when SendOptionData gets a "1" response, so after a
        // failed save the next close sends the data again.
        if(Main.m_UserData.m_OptionDataServerData != sendOptionData)
        {
            StartCoroutine(Main.m_OptionWindow.SendOptionData(sendOptionData));
        }

        // Applies the BGM setting whether or not a save is sent.
        Main.m_SFXManager.ActiveBGM(GetBGMSoundEnable());
    }

    void UpdateWindow()
    {
        // The sign-in state comes from the login window, not from this window's own flags.
        if(Main.m_LoginWindow.m_isFaceBookLogin)
        {
            m_ChangeAccountUIRoot.SetActive(false);
            m_LogOutAccountUIRoot.SetActive(true);
        }
        else
        {
            m_ChangeAccountUIRoot.SetActive(true);
            m_LogOutAccountUIRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Each listed label gets the ErrorList text with the same number, so each label ID also serves
    /// as its text key.
    /// </summary>
    public void InitVoidDefaultText()
    {
        NGUI_IDManager.FindInID<UILabel>(8240).text = ErrorList.GetErrorText(8240);
        NGUI_IDManager.FindInID<UILabel>(8241).text = ErrorList.GetErrorText(8241);
        NGUI_IDManager.FindInID<UILabel>(2040).text = ErrorList.GetErrorText(2040);
        NGUI_IDManager.FindInID<UILabel>(2041).text = ErrorList.GetErrorText(2041);
        NGUI_IDManager.FindInID<UILabel>(2042).text = ErrorList.GetErrorText(2042);
        NGUI_IDManager.FindInID<UILabel>(2043).text = ErrorList.GetErrorText(2043);
        NGUI_IDManager.FindInID<UILabel>(2044).text = ErrorList.GetErrorText(2044);

        NGUI_IDManager.FindInID<UILabel>(2045).text = ErrorList.GetErrorText(2045);
        NGUI_IDManager.FindInID<UILabel>(2046).text = ErrorList.GetErrorText(2046);

        NGUI_IDManager.FindInID<UILabel>(7340).text = ErrorList.GetErrorText(7340);
        NGUI_IDManager.FindInID<UILabel>(7341).text = ErrorList.GetErrorText(7341);
        NGUI_IDManager.FindInID<UILabel>(7342).text = ErrorList.GetErrorText(7342);
        NGUI_IDManager.FindInID<UILabel>(7343).text = ErrorList.GetErrorText(7343);
        NGUI_IDManager.FindInID<UILabel>(7344).text = ErrorList.GetErrorText(7344);
        NGUI_IDManager.FindInID<UILabel>(7345).text = ErrorList.GetErrorText(7345);
        NGUI_IDManager.FindInID<UILabel>(7346).text = ErrorList.GetErrorText(7346);
        
        NGUI_IDManager.FindInID<UILabel>(7540).text = ErrorList.GetErrorText(7540);
        NGUI_IDManager.FindInID<UILabel>(7541).text = ErrorList.GetErrorText(7541);
        NGUI_IDManager.FindInID<UILabel>(7542).text = ErrorList.GetErrorText(7542);
        NGUI_IDManager.FindInID<UILabel>(7543).text = ErrorList.GetErrorText(7543);
        NGUI_IDManager.FindInID<UILabel>(7544).text = ErrorList.GetErrorText(7544);
        NGUI_IDManager.FindInID<UILabel>(7545).text = ErrorList.GetErrorText(7545);

        NGUI_IDManager.FindInID<UILabel>(7840).text = ErrorList.GetErrorText(7840);
        NGUI_IDManager.FindInID<UILabel>(7841).text = ErrorList.GetErrorText(7841);

        NGUI_IDManager.FindInID<UILabel>(7740).text = ErrorList.GetErrorText(7740);
        NGUI_IDManager.FindInID<UILabel>(7741).text = ErrorList.GetErrorText(7741);
    }


    /// <summary>
    /// m_isSendMessage blocks repeated taps until a send or a cancelled sign-in clears it; m_isChangeAccount
    /// marks that the social login is for linking this account.
    /// </summary>
    void FaceBookLogin()
    {
        if (m_isSendMessage == true)
        {
            return;
        }

        // Both flags are set before the sign-in call, so a second tap during sign-in returns at
        // the check above.
        m_isChangeAccount = true;
        m_isSendMessage = true;
        Main.m_InteractiveConsole.CallFBInit();     
    }

    void FaceBookLogout()
    {
        if (m_isSendMessage == true)
        {
            return;
        }
        // Sets the busy flag and posts a notice, then closes the window. That close may start
        // SendOptionData, which clears the flag when it finishes.
        Main.m_InteractiveConsole.CallFBInitLogOut();
        m_isSendMessage = true;

        Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.NorMessage, ErrorList.GetErrorText(512));

        CloseWindow();
    }
    
    /// <summary>
    /// Waits for the request coroutine to finish, then reads its response. The busy flag is cleared
    /// whatever the result.
    /// </summary>
    public IEnumerator SendChangeAccount(string _FaceBookID)
    {
        yield return StartCoroutine(Main.m_PHPServerLayer.REQ_ChangeAccount(_FaceBookID));

        if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
        {

        }
        m_isSendMessage = false;
    }

    /// <summary>
    /// Records the sent string as the server copy only on a "1" response, and clears the busy flag
    /// in every case.
    /// </summary>
    public IEnumerator SendOptionData(string _OptionData)
    {
        yield return StartCoroutine(Main.m_PHPServerLayer.REQ_SaveOption(_OptionData));

        if (Main.m_PHPServerLayer.ParseDownloadData() == "1")
        {
            Main.m_UserData.m_OptionDataServerData = _OptionData;
        }
        m_isSendMessage = false;
    }

    /// <summary>
    /// Returns _Result unchanged. "0" posts a message box, "2" posts an NPC notice that includes
    /// the login nickname, and "1" parses the response text and marks the account as linked.
    /// </summary>
    public string RES_ChangeAccount(string _Result, string _text)
    {
        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, ("계정 이전 실패"));
                break;
            case "2":
                string sendString = string.Format("이미 {0}로 등록된 페이스북 계정이 존재해.", Main.m_LoginWindow.m_NickName);
                Main.m_NPCNotice.Add_Message(12, GameMessageType.NorMessage, sendString);

                break;
            case "1":
                // Records are separated by '&' and fields by '`'. For example, "a`1&b`2&" gives
                // three records, and the last one is empty.
                string[] temp = _text.Split('&');
                string[][] tempr = new string[temp.Length][];

                for (int i = 0; i < temp.Length; ++i)
                {
                    tempr[i] = temp[i].Split('`');
                }

                // The loop stops one record short, so in the example above the empty trailing
                // record is never indexed. A record with no '`' would throw at index 1.
                for (int i = 0; i < tempr.Length - 1; ++i)
                {
                    string param = tempr[i][0];
                    string value = tempr[i][1];
                }
                Main.m_UserData.m_isFaceBookID = 1;
                // Refreshes the account section after a successful link.
                UpdateWindow();

                break;
            default:
                break;
        }

        return _Result;
    }

    /// <summary>
    /// Follows the same pattern as RES_ChangeAccount: "0" posts a message box, "3" posts an NPC
    /// notice, and "1" only splits the text. It returns _Result unchanged.
    /// </summary>
    public string RES_OptionData(string _Result, string _text)
    {
        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, ("계정 이전 실패"));
                break;
            case "3":
                string sendString = string.Format("계정이 없다.");
                Main.m_NPCNotice.Add_Message(12, GameMessageType.NorMessage, sendString);
                break;
            case "1":
                string[] temp = _text.Split('&');
                string[][] tempr = new string[temp.Length][];

                for (int i = 0; i < temp.Length; ++i)
                {
                    tempr[i] = temp[i].Split('`');
                }

                for (int i = 0; i < tempr.Length - 1; ++i)
                {
                    string param = tempr[i][0];
                    string value = tempr[i][1];
                }
                break;
            default:
                break;
        }

        return _Result;
    }
}
