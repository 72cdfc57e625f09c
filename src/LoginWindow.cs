/*
 * Login panel with a Facebook login, a device-ID login and a Facebook logout, each wired to a
 * button in InitGUI. Facebook login closes the panel, sets m_isFaceBookLogin and starts Facebook
 * initialisation through the interactive console. Device login stores the UDID as m_LoginID and
 * hands off to the lobby.
 */
using UnityEngine;

public class LoginWindow : MonoBehaviour
{
  //============================================================
  NGUI_MyPanelManager m_MainPanel;
  /// <summary>
  /// The "-1" defaults remain until a login path sets these fields. ClickLogin writes m_LoginID
  /// through the global Main reference.
  /// </summary>
  public string       m_LoginID       = "-1";
  public string       m_FacebookID    = "-1";
  public string       m_NickName      = string.Empty;
  public bool         m_isFaceBookLogin = false;
  public bool         m_isAutoClickFaceBookLogin = false;
  bool                m_InitGUI = false;
  //============================================================
  public void InitGUI()
  {
    if ( m_InitGUI )
      return;

    m_InitGUI = true;

    m_MainPanel             = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 1000 );

    NGUI_IDManager.SetButtonEvent( 1001, gameObject, "ClickFaceBookLogin" );
    NGUI_IDManager.SetButtonEvent( 1004, gameObject, "ClickLogin" );
    NGUI_IDManager.SetButtonEvent( 1005, gameObject, "ClickLogOut" );
  }

  public void AutoFaceBookLogin()
  {
  }

  public bool isFaceBookLogin()
  {
    return m_isFaceBookLogin;
  }

  void ClickFaceBookLogin()
  {
    Main.m_SFXManager.PlaySound( "menu_open", true, 1.0f );
    CloseWindow();
    print( "Facebook ClickLogin" );
    m_isFaceBookLogin = true;
    Main.m_InteractiveConsole.CallFBInit();
  }

  void ClickLogin()
  {
    Main.m_SFXManager.PlaySound( "menu_open", true, 1.0f );
    CloseWindow();
    print( "ClickLogin" );
    m_isFaceBookLogin = false;
    Main.m_LoginWindow.m_LoginID = OpenUDID.GetUDID();
    Main.m_Lobby.ClickLogin();
  }

  void ClickLogOut()
  {
    print( "ClickLogin" );
    Main.m_InteractiveConsole.CallFBInitLogOut();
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
