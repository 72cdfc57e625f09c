/*
 * Runs the lobby's screen flow as a coroutine state machine covering the login, intro, lobby, edit
 * and stage screens. SetState switches the current state and clears m_StateLoop, so FSM runs that
 * state's entry block once on its next tick. In the LOGIN state FSM then keeps polling the click
 * flag that ClickLogin sets in EventState. A successful login runs a fixed chain of server
 * requests, optional language and nickname prompts, and Facebook friend loading before moving to
 * INTRO or LOBBY.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EventState {

    /// <summary>
    /// Set by ClickLogin and consumed by FSM in the LOGIN state.
    /// </summary>
    public bool m_ClickLoginBtn;

}

public class Lobby : MonoBehaviour {

	/// <summary>
	/// Starts at the enum's default value.
	/// </summary>
	LOBBYSTATE m_CurState = new LOBBYSTATE();
	bool m_StateLoop = false;
    EventState m_EventState = new EventState();

    public void SetState(LOBBYSTATE _State){
		// Setting the current state again does nothing, so its entry block is not run a second
		// time.
		if(m_CurState != _State){

			print("ChangeLobbyState " +_State);

			m_StateLoop = false;
			m_CurState = _State;
		}
	}

	public LOBBYSTATE GetState(){
		return m_CurState;
	}
	
	public void init(){
		// The state machine runs only after this is called; Start leaves it idle.
		StartCoroutine(FSM());
	}
	
	public void ClickLogin(){

		m_EventState.m_ClickLoginBtn = true;

	}
	
	void LogOut(){
		
	}
	
	void ExitApplication(){
		
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator FSM(){
		while(true){
			// Waits on every tick before reading the state, so a state change made in one pass is
			// handled on the next.
			yield return new  WaitForSeconds (0.001f);
			switch( m_CurState ){
			case LOBBYSTATE.NONE:
				// Every state uses m_StateLoop the same way: false means the entry block has not
				// run since the last SetState.
				if(m_StateLoop == false){
					m_StateLoop = true;

                    Main.m_LobbyBGWindow.SetLoadingText(string.Empty);

					SetState(LOBBYSTATE.LOGIN);
				}
				break;
				
			case LOBBYSTATE.LOGIN:
				if(m_StateLoop == false){
					m_StateLoop = true;
					
					Main.m_SFXManager.PlaySound("bgm_title",true,1);

					Main.m_LoginWindow.OpenWindow();
					Main.m_LobbyBGWindow.OpenWindow();
					
					// Clears any click made before the window opened.
					m_EventState.m_ClickLoginBtn = false;

					Main.m_Grid_Manager.Init();
					Main.m_MapManager.Init();

				}else{
					if(m_EventState.m_ClickLoginBtn == true){
						
						// A click with an empty login ID is discarded, and the window stays open.
						if(Main.m_LoginWindow.m_LoginID == string.Empty){
							m_EventState.m_ClickLoginBtn = false;
							break;
						}


						Main.m_LoginWindow.CloseWindow();

						
						
						Main.m_LobbyBGWindow.SetLoadingText("Login...");
						
						yield return StartCoroutine(Main.m_PHPServerLayer.REQ_Login(Main.m_LoginWindow.m_LoginID
						                                                            ,Main.m_LoginWindow.m_FacebookID
																					,Main.m_LoginWindow.m_NickName));

						if(Main.m_PHPServerLayer.ParseDownloadData() == "1")
						{

							// An index of -1 means no language has been chosen yet. The player
							// picks one, and it is sent to the server before any code below
							// indexes by it.
							if(Main.m_UserData.m_SelectedLanguageIndex == -1){

									Main.m_SelectLanguage.OpenWindow();
									yield return StartCoroutine(Main.m_SelectLanguage.courtnSelectLanguage());

									yield return StartCoroutine(Main.m_PHPServerLayer.REQ_ChangeLanguage());

									if(Main.m_PHPServerLayer.ParseDownloadData() == "1")
									{
									
									}

							}

							Main.m_GameTableManager.LoadGameTable();

							// 서버 점검 체크
							if(Main.m_UserData.m_MaintenanceStruct.ServerState == 0){
								
								// The maintenance text is picked by the selected language index.
								string strMessage = Main.m_UserData.m_MaintenanceStruct.MaintenanceMessage[Main.m_UserData.m_SelectedLanguageIndex];

								Main.m_NPCNotice.Add_Message(12,GameMessageType.ExitApp,strMessage);			
							}

							// 앱 버전 체크
							if(1.3f < float.Parse(Main.m_UserData.m_MaintenanceStruct.LimitEnterBundleVersion, System.Globalization.CultureInfo.InvariantCulture)){
								
								string strMessage = ErrorList.GetErrorText(505);

								Main.m_NPCNotice.Add_Message(12 ,GameMessageType.UpdateApp,strMessage);
							}

                            
							Main.m_OptionWindow.InitVoidDefaultText();

							bool ShowIntro = false;

							// An empty nickname blocks here until the server confirms a new one,
							// and the player is then routed through INTRO.
							if(Main.m_UserData.m_UserInfo.m_NickName == string.Empty){
								Main.m_CreateNickName.OpenWindow();
								yield return StartCoroutine(Main.m_CreateNickName.courtnCreateNickName());

								ShowIntro = true;
							}


							if(Main.m_LoginWindow.isFaceBookLogin())
							{
								Main.m_LobbyBGWindow.SetLoadingText(ErrorList.GetErrorText(101));
								
		
								yield return StartCoroutine(Main.m_InteractiveConsole.GetFaceBookFriendList());
								
								
								Main.m_LobbyBGWindow.SetLoadingText(ErrorList.GetErrorText(102));
								

								// Picture downloads start without being waited on, so they keep
								// running while the friend server info below is fetched.
								StartCoroutine(Main.m_FriendListManager.IEnumDownLoadFriendPictures());
								
								
								Main.m_LobbyBGWindow.SetLoadingText(ErrorList.GetErrorText(103));

								yield return StartCoroutine(Main.m_FriendListManager.GetFriendServerInfo());
							
							}

							yield return StartCoroutine(Main.m_PHPServerLayer.REQ_GetWeaponItem());
							Main.m_PHPServerLayer.ParseDownloadData();

							// Runs after the weapon item reply has been parsed.
							Main.m_UserData.InitServerData();
	
							
							if(ShowIntro == true){
								SetState(LOBBYSTATE.INTRO);	
							}else{
								SetState(LOBBYSTATE.LOBBY);	
							}

						}	
						else
						{
							
							// On a failed login the flag is cleared and the login window reopens
							// for another try.
							m_EventState.m_ClickLoginBtn = false;

										
							Main.m_LoginWindow.OpenWindow();
						}
					}
				}
				break;

            case LOBBYSTATE.INTRO:
                if (m_StateLoop == false)
                {
                    m_StateLoop = true;

                    Main.m_SFXManager.PlaySound("bgm_title", false, 1);

					Main.m_LobbyBGWindow.CloseWindow();

										
					Main.m_LoginWindow.CloseWindow();

					// Plays the intro talk from stage table entry 0.
					StageStateTable pSST = Main.m_GameTableManager.Find_SST_Table(0);
					
					Main.m_TalkWindowManager.OpenWindow(TalkType.Intro,pSST.StageIntroTalk);
					
                }
                break;


            case LOBBYSTATE.LOBBY:
                if (m_StateLoop == false)
                {
                    m_StateLoop = true;

                    Main.m_SFXManager.PlaySound("bgm_loby_2", false, 1);


                    // The camera with ID 1 is set to size 1 for the lobby; EDITMODE sets it to 2.
                    Camera pCamera = NGUI_IDManager.FindInID<Camera>(1);

                    if (pCamera != null)
                    {
                        pCamera.orthographicSize = 1;
                    }

                    Main.m_LobbyBGWindow.CloseWindow();

                    Main.m_LoginWindow.CloseWindow();
  
                    Main.m_TowerWindowManager.OpenWindow();

                    Main.m_StackingWindowManager.CloseWindow();
                    Main.m_PuzzleWindowManager.CloseWindow();

                    Main.m_EditButtonMenuWindow.CloseWindow();
                    Main.m_EditObjListWindow.CloseWindow();
                    
					Main.m_MapManager.SetEditMode(false);


                    // Stops play and clears the stage and the current map, so no stage or edit
                    // state carries into the lobby.
                    Main.m_Stage.SetPlay(false);

                    Main.m_Stage.ClearStage();
                    Main.m_MapManager.m_pCurMapFile = null;
                    Main.m_EditButtonMenuWindow.SetCurMapNameLabel(string.Empty);

                    Main.m_StageWindow.CloseWindow();

					Main.m_MyBossHPAndSkillWindow.CloseWindow();


                    Main.m_TalkWindowManager.CloseWindow();

                }

                break;

            case LOBBYSTATE.EDITMODE:
                if (m_StateLoop == false)
                {
                    m_StateLoop = true;

                    
                    Camera pCamera = NGUI_IDManager.FindInID<Camera>(1);

                    if (pCamera != null)
                    {
                        pCamera.orthographicSize = 2;
                    }

                    Main.m_StageWindow.OpenWindow();

                    Main.m_TowerWindowManager.CloseWindow();

                    Main.m_EditButtonMenuWindow.OpenWindow();
                    Main.m_EditObjListWindow.OpenWindow();


                    // The edit panel is prepared before edit mode is switched on.
                    Main.m_Stage.PrepareEditPanel();
                    Main.m_MapManager.SetEditMode(true);
                     
                }
                break;

            case LOBBYSTATE.STAGE:
                if (m_StateLoop == false)
                {
                    m_StateLoop = true;

                    Main.m_StageWindow.OpenWindow();

                    Main.m_TowerWindowManager.CloseWindow();
                    
                }
                break;
			}
		}
	}
}
