/*
 * Shows the end-of-stage result panel and handles what follows it. RES_StageClear parses the
 * server's stage-clear reply and stores gold, jewels, experience, coupon data and best stars in
 * the shared user data and tables. It then calls OpenWindow to fill in the stars, experience
 * panels, boss item icons and the success or fail layout. Gold and boss items gathered during play
 * build up through AddObtainedItemGold and AddObtainedBossItem until Reset clears them. The lobby,
 * next and retry buttons share m_ClickOnce, so one press wins; next and retry spend a coupon,
 * close the play windows and reopen a stage after a one-second coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StageResultWindow : MonoBehaviour
{

	/// <summary>
	/// The fixed sizes match the loops in InitGUI and OpenWindow: three stars, three character
	/// experience panels and six item icons.
	/// </summary>
	StageClearStarAction[] m_Stars = new StageClearStarAction[3];
	StageClearCharLevelUpManager[] m_CharLevelUpManager = new StageClearCharLevelUpManager[3];
	WeaponIcon[] m_ObtainedIcon = new WeaponIcon[6];

	bool m_isVisible = false;
	NGUI_MyPanelManager m_MainPanel = null;
	UILabel m_StageIndexLabel = null;

	public int m_ObtainedItemGold = 0;
	UILabel m_EnemyKillGoldLabel = null;
	UILabel m_BossCallPriceLabel	= null;
	UILabel m_BonusGoldLabel = null;
	UISprite m_CouponSprite	= null;

	UISpriteAnimation2 m_ResultSprite = null;
	GameObject m_JewelRoot = null;
	GameObject m_SuccessRoot = null;
	GameObject m_FailRoot = null;

	UIButton m_NextBtn = null;
	GameObject m_SuccessBitEffectRoot = null;
	UILabel m_NextText = null;

	public List<int> m_ObtainedBossItemIndexList = new List<int>();
	bool m_InitGUI = false;

	/// <summary>
	/// The first button press sets this to false so later presses are ignored. A refused press sets
	/// it back to true, and so does OpenWindow.
	/// </summary>
	bool m_ClickOnce = true;
	/// <summary>
	/// Looks up every widget by its numeric ID and binds the three buttons, and the flag makes
	/// repeat calls do nothing. It has to run before OpenWindow, RES_StageClear or CloseWindow,
	/// because they use the fields it fills.
	/// </summary>
	public void InitGUI()
	{
		if( m_InitGUI )		return;
		m_InitGUI = true;

		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 2000 );
		NGUI_IDManager.SetButtonEvent( 2012, gameObject, "GoLobby" );
		NGUI_IDManager.SetButtonEvent( 2013, gameObject, "GoNext" );
		NGUI_IDManager.SetButtonEvent( 2014, gameObject, "GoRetry" );

		// Slot i is the base ID plus i: stars use 2001 to 2003, level-up panels 2005 to 2007 and
		// item icons 2030 to 2035.
		for( int i=0; i<3; ++i )
		{
			m_Stars[i] = NGUI_IDManager.FindInID<StageClearStarAction>( 2001 + i );
		}
		m_StageIndexLabel = NGUI_IDManager.FindInID<UILabel>( 2004 );
		for( int i=0; i<3; ++i )
		{
			m_CharLevelUpManager[i] = NGUI_IDManager.FindInID<StageClearCharLevelUpManager>( 2005 + i );
		}
		for( int i=0; i<6; ++i )
		{
			m_ObtainedIcon[i] = NGUI_IDManager.FindInID<WeaponIcon>( 2030 + i );
		}
		m_EnemyKillGoldLabel = NGUI_IDManager.FindInID<UILabel>( 2009 );
		m_BossCallPriceLabel = NGUI_IDManager.FindInID<UILabel>( 2020 );
		m_JewelRoot = NGUI_IDManager.FindInID<Transform>( 2021 ).gameObject;
		m_SuccessRoot = NGUI_IDManager.FindInID<Transform>( 2022 ).gameObject;
		m_FailRoot = NGUI_IDManager.FindInID<Transform>( 2023 ).gameObject;

		m_NextBtn = NGUI_IDManager.FindInID<UIButton>( 2013 );
		m_SuccessBitEffectRoot = NGUI_IDManager.FindInID<Transform>( 2024 ).gameObject;
		m_NextText = NGUI_IDManager.FindInID<UILabel>( 2046 );

		m_BonusGoldLabel = NGUI_IDManager.FindInID<UILabel>( 2026 );
		m_CouponSprite = NGUI_IDManager.FindInID<UISprite>( 2027 );
		m_ResultSprite = NGUI_IDManager.FindInID<UISpriteAnimation2>( 2028 );
	}


	/// <summary>
	/// OpenWindow sets this to 1.2 every time it runs.
	/// </summary>
	public float m_fStarSoundPitch = 0.0f;
	


	public void AddObtainedItemGold( int _iGold )
	{
		m_ObtainedItemGold += _iGold;
	}
	/// <summary>
	/// Clears only the gold and boss item totals. OpenWindow reads the boss list without clearing
	/// it, so the list carries over until this runs.
	/// </summary>
	public void Reset()
	{
		m_ObtainedItemGold = 0;
		m_ObtainedBossItemIndexList.Clear();
	}
	public void AddObtainedBossItem( int _ObtainedBossItemIndex )
	{
		m_ObtainedBossItemIndexList.Add( _ObtainedBossItemIndex );
	}
	/// <summary>
	/// Returns to the lobby without spending a coupon. m_ClickOnce stays false here until the next
	/// OpenWindow.
	/// </summary>
	void GoLobby()
	{
		if( m_ClickOnce == false )		return;
		m_ClickOnce = false;

		CloseWindow();
		Main.m_Lobby.SetState( LOBBYSTATE.LOBBY );

		// When a tower is unlocked, the tower window switches to its unlock event state after the
		// lobby state has been set.
		if( Main.m_TowerManager.isExistUnLockTower() )
		{
			Main.m_TowerWindowManager.SetState( TowerState.UNLOCKEVENT );
		}
	}
	/// <summary>
	/// Waits one second, then opens the stage one floor above the current one; for floor 7 it looks
	/// up table 8. GoNext starts it by name, so the string there must match this method's name.
	/// </summary>
	IEnumerator RoadNext()
	{
		yield return new WaitForSeconds( 1.0f );
		CloseWindow();

		StageStateTable pCurSST = Main.m_Stage.GetCurStageTable();
		StageStateTable _pSST = Main.m_GameTableManager.Find_SST_Table( pCurSST.m_Floor + 1 );
		Main.m_Stage.OpenStageFromMap( _pSST );
		Main.m_StageWindow.OpenWindow();
	}
	/// <summary>
	/// Uses the same delay as RoadNext but reopens the current stage table.
	/// </summary>
	IEnumerator RoadRetry()
	{
		yield return new WaitForSeconds( 1.0f );
		CloseWindow();

		StageStateTable _pSST = Main.m_Stage.GetCurStageTable();
		Main.m_Stage.OpenStageFromMap( _pSST );
		Main.m_StageWindow.OpenWindow();
	}
	/// <summary>
	/// Unlike GoNext this has no floor check, so only a failed coupon use refuses the retry.
	/// </summary>
	void GoRetry()
	{
		if( m_ClickOnce == false )		return;
		m_ClickOnce = false;

		StageStateTable _pSST = Main.m_Stage.GetCurStageTable();

		//-- 다시하기 버튼은 쿠폰을 사용함.
		Main.m_UserData.m_isRetryOrNext = true;
		// A return of -1 refuses the retry: a notice is shown and the button is armed again.
		if( Main.m_UserData.m_ChickenCouponManager.UseCoupon() == -1 )
		{
			Main.m_NPCNotice.Add_Message( (int)NPCTYPE.SHOP, GameMessageType.NorMessage, ErrorList.GetErrorText( 122 ) );
			m_ClickOnce = true;
			return;
		}

		// The stage, stacking and puzzle windows close and the stage is cleared before the delayed
		// coroutine reopens it.
		Main.m_StageWindow.CloseWindow();
		Main.m_Stage.ClearStage();
		Main.m_StackingWindowManager.CloseWindow();
		Main.m_PuzzleWindowManager.CloseWindow();
		StartCoroutine( "RoadRetry" );
	}
	void GoNext()
	{
		if( m_ClickOnce == false )		return;
		m_ClickOnce = false;

		StageStateTable _pSST = Main.m_Stage.GetCurStageTable();

		Main.m_UserData.m_isRetryOrNext = true;
		// The check uses the floor just played: the player may only move on when that floor is at
		// most one past the last cleared floor. It comes before the coupon is used, so a refused
		// move costs no coupon.
		if( _pSST.m_Floor > Main.m_UserData.m_LastClearStageIndex + 1 )
		{
			Main.m_NPCNotice.Add_Message( 12, GameMessageType.NorMessage, ErrorList.GetErrorText( 218 ) );
			m_ClickOnce = true;
			return;
		}

		if( Main.m_UserData.m_ChickenCouponManager.UseCoupon() == -1 )
		{
			Main.m_NPCNotice.Add_Message( (int)NPCTYPE.SHOP, GameMessageType.NorMessage, ErrorList.GetErrorText( 122 ) );
			m_ClickOnce = true;
			return;
		}

		Main.m_StageWindow.CloseWindow();
		Main.m_Stage.ClearStage();
		Main.m_StackingWindowManager.CloseWindow();
		Main.m_PuzzleWindowManager.CloseWindow();
		StartCoroutine( "RoadNext" );	
	}







	/// <summary>
	/// Handles the server reply to a stage clear and returns _Result unchanged. Only result "1" is
	/// parsed; any other code shows a message box with the code appended.
	/// </summary>
	public string RES_StageClear( string _Result, string _text )
	{
		switch( _Result )
		{
		case "1":
			{
								
				// Rows are split on '&' and cells on '`'. Cells 0 to 15 hold, in order: stage
				// index, stars, obtained gold, current gold, three base experience values, three
				// added experience values, the pass flag, the iRainbowBugCnt value, clear jewels,
				// coupon data, the clear item value and the rainbow bug item value.
				string[] Rows = _text.Split( '&');
				
				string[][] Cells = new string[Rows.Length][];
				for( int i=0; i<Rows.Length; i++ )
				{
					Cells[i] = Rows[i].Split('`');
				}
				
				
				StageClearData pStageClearData = new StageClearData();
				
				int iPassed				= 0;
				int iRainbowBugCnt	= 0;
				int iClearJewel			= 0;

				// The piece after the last '&' is not parsed; it is empty when the text ends with
				// '&'. Each row overwrites the same StageClearData and user fields, so when there
				// are several rows the last one wins.
				for( int i=0; i<Cells.Length-1; i++ )
				{
					pStageClearData.m_StageIndex = int.Parse( Cells[i][0] );
					pStageClearData.m_StarCnt = int.Parse( Cells[i][1] );				
					pStageClearData.m_iObtainedGold = int.Parse( Cells[i][2] );
					pStageClearData.m_iCurGold = long.Parse( Cells[i][3] );

					pStageClearData.m_DefaultExp[0] = int.Parse( Cells[i][4] );
					pStageClearData.m_DefaultExp[1] = int.Parse( Cells[i][5] );
					pStageClearData.m_DefaultExp[2] = int.Parse( Cells[i][6] );
					pStageClearData.m_AddExp[0]	= int.Parse( Cells[i][7] );
					pStageClearData.m_AddExp[1]	= int.Parse( Cells[i][8] );
					pStageClearData.m_AddExp[2]	= int.Parse( Cells[i][9] );

					// Current army experience is base plus added; for example, 120 base and 30
					// added give 150. OpenWindow passes the same sum to the level-up panels.
					Main.m_UserData.m_CurArmyExp[0] = pStageClearData.m_DefaultExp[0] + pStageClearData.m_AddExp[0];
					Main.m_UserData.m_CurArmyExp[1] = pStageClearData.m_DefaultExp[1] + pStageClearData.m_AddExp[1];
					Main.m_UserData.m_CurArmyExp[2] = pStageClearData.m_DefaultExp[2] + pStageClearData.m_AddExp[2];

					iPassed = int.Parse( Cells[i][10] );

					iRainbowBugCnt = int.Parse(Cells[i][11] );

					iClearJewel = int.Parse( Cells[i][12] );

					Main.m_UserData.m_ChickenCouponData = Cells[i][13];

					Main.m_UserData.m_ClearItemController.SetValue( int.Parse( Cells[i][14] ) );

					Main.m_UserData.m_RainbowBugItemController.SetValue ( int.Parse( Cells[i][15] ) );
				}

				// Jewels, gold and coupon data are applied once after the loop, using the values
				// from the last row parsed.
				Main.m_UserData.m_JewelController.SetValue( iClearJewel );
				Main.m_UserData.m_GoldController.SetValue( pStageClearData.m_iCurGold );
				Main.m_CouponWindowManager.LoadCouponData( Main.m_UserData.m_ChickenCouponData );


				pStageClearData.m_isClearStage = false;
				m_JewelRoot.SetActive( true );
				// A pass flag of 1 marks the stage as cleared; any other value takes the fail
				// path.
				if( iPassed == 1 )
				{
					pStageClearData.m_isClearStage = true;
					//-- 결과값 저장           
					if( pStageClearData.m_StageIndex > Main.m_UserData.m_LastClearStageIndex )
					{
						Main.m_UserData.m_LastClearStageIndex = pStageClearData.m_StageIndex;
					}
					StageStateTable pSST = Main.m_GameTableManager.Find_SST_Table( pStageClearData.m_StageIndex );
					if( pSST != null )
					{
						// The best star count is kept in the shared stage table and marked for
						// update, so a later worse result does not replace a better one.
						pSST.m_StarCost = Mathf.Max( pSST.m_StarCost, pStageClearData.m_StarCnt );
						pSST.m_StarCostUpdate = true;
						print( "m_StarCostUpdate " + pStageClearData.m_StageIndex );
					}
					Main.m_SFXManager.PlaySound( "victory_2", false, 1.0f );
				}
				else
				{
					Main.m_SFXManager.PlaySound( "stagefail_2", false, 1.0f );
				}
				// Background music is switched off after either result sound starts.
				Main.m_SFXManager.ActiveBGM( false );

				OpenWindow( pStageClearData );

				Main.m_SkyManager.AddCurTime( 3 );
			}
			break;
		
		default:
			Main.m_MessageBoxManager.Add_Message( EditMessageType.NorMessage, "스테이지 클리어 정보 갱신 실패 " + _Result );
			break;
		}

		return _Result;
	}

	/// <summary>
	/// Fills the result panel from the parsed data and from the totals gathered during play. It
	/// re-arms m_ClickOnce so the buttons respond again.
	/// </summary>
	public void OpenWindow( StageClearData _Data )
	{
		m_isVisible = true;
		m_fStarSoundPitch = 1.2f;

		m_ClickOnce = true;

		m_MainPanel.BringIn();

		// All stars stop first, then the first m_StarCnt of them play. With 2 stars, m_Stars[0]
		// and m_Stars[1] play and the third stays stopped.
		for( int i=0; i<3; ++i )
		{
			m_Stars[i].Stop();
		}

		for( int i=0; i<_Data.m_StarCnt; ++i )
		{
			m_Stars[i].Play();
		}

		m_StageIndexLabel.text = string.Format( "[FFE05E]{0}[-] Floor", _Data.m_StageIndex );

		for( int i=0; i<3; ++i )
		{
			m_CharLevelUpManager[i].SetDefaultExp( _Data.m_DefaultExp[i] );
			m_CharLevelUpManager[i].SetCurExp( i, ( _Data.m_DefaultExp[i] + _Data.m_AddExp[i] ) );
		}
		// All six icons are hidden, then one is filled per boss item index in list order. The loop
		// stops at six, so with eight items only the first six are shown.
		for( int i=0; i<6; ++i )
		{
			m_ObtainedIcon[i].gameObject.SetActive( false );
		}
		int iIndex = 0;
		for( int i=0; i<m_ObtainedBossItemIndexList.Count; ++i )
		{
			WeaponTable pWPT = Main.m_GameTableManager.Find_WPT_Table( m_ObtainedBossItemIndexList[i] );
			// A new WeaponItem wraps the looked-up table so the icon can show it with the table's
			// multiple-add value.
			WeaponItem pWI = new WeaponItem();
			pWI.m_pWPT = pWPT;
			pWI.m_MultipleAddValue = pWI.m_pWPT.weapon_multipleAdd;
			m_ObtainedIcon[iIndex].SetData( pWI );
			m_ObtainedIcon[iIndex].gameObject.SetActive( true );
			iIndex++;
			if( iIndex >= m_ObtainedIcon.Length )
				break;
		}
		// Both gold labels use N0 for group separators; for example, 12345 shows as 12,345 in an
		// English culture.
		m_EnemyKillGoldLabel.text = string.Format( "{0:N0}", Main.m_UserData.m_InGameEnemyKillGold );
		m_BonusGoldLabel.text = string.Format( "{0:N0}", Main.m_UserData.m_InGameEnemyKillBonusGold );

		// The star count picks the coupon sprite, with a different one for 1, 2 and 3 stars. Any
		// other count leaves the previous sprite name in place.
		if( _Data.m_StarCnt == 1 )
		{
			m_CouponSprite.spriteName = string.Format("item_{0}", 36 );
		}
		if( _Data.m_StarCnt == 2 )
		{
			m_CouponSprite.spriteName = string.Format("item_{0}", 35 );
		}
		if( _Data.m_StarCnt == 3 )
		{
			m_CouponSprite.spriteName = string.Format("item_{0}", 34 );
		}

		// A cleared stage enables the next button and its collider. A failed one disables both and
		// greys the button text, so GoNext can't be pressed after a loss.
		if( _Data.m_isClearStage == true )
		{
			m_SuccessRoot.SetActive( true );
			m_FailRoot.SetActive( false );
			m_NextBtn.SetState( UIButtonColor.State.Normal, true );
			m_NextBtn.collider.enabled = true;
			m_SuccessBitEffectRoot.SetActive( true );
			m_NextText.color = new Color32( 255, 255, 255, 255 );
			m_ResultSprite.namePrefix = "ui_ingame_event01_";
			Main.m_CharTalkManager.SetTalk( CharTalkType.WIN, null );
		}
		else
		{
			m_SuccessRoot.SetActive( false );
			m_FailRoot.SetActive( true );
			m_NextBtn.SetState( UIButtonColor.State.Disabled, true );
			m_NextBtn.collider.enabled = false;
			m_SuccessBitEffectRoot.SetActive( false );
			m_NextText.color = new Color32( 128, 128, 128, 255 );
			m_ResultSprite.namePrefix = "ui_ingame_event02_";
			Main.m_CharTalkManager.SetTalk( CharTalkType.LOSE, null );
		}
	}




	/// <summary>
	/// Only hides the panel; the gathered gold and boss items stay until Reset.
	/// </summary>
	public void CloseWindow()
	{
		m_isVisible = false;

		m_MainPanel.Dismiss();
	}
}
