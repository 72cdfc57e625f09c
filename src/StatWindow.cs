/*
 * Lets the player spend gold on stat points, one tab per unit type, and sends the result to the
 * server when the window closes. Each stat's points, maximum and next price live in the shared
 * LevelUpTable entries. AddStat changes those locally while m_PreUseGold adds up the gold spent.
 * If anything changed, CloseWindow starts a coroutine that serializes all points with
 * CreateStatString and sends them with that gold total. RES_UpdateStat applies the reply by
 * reloading gold and points through LoadStatString and redrawing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StatWindow : MonoBehaviour
{

	NGUI_MyPanelManager m_MainPanel = null;

	CharStatSlot[] m_CharStatSlots		= new CharStatSlot[6];
	StatUpgradeSlot[] m_StatUpgradeSlots	= new StatUpgradeSlot[8];

	UILabel m_LeftStatPointTextLabel 	= null;
	UILabel m_LeftStatPointLabel 	= null;

	int m_iPreviewLevel = 5;
	
	bool m_InitGUI = false;

	[HideInInspector]
	public int m_CurSelectedTab = 0;


	bool m_SentStatUpdatePacket = false;
	UIToggle m_KnightTabToggle = null;
	UIToggle m_PreviewLevelDefaultToggle = null;

	[HideInInspector]
	public int m_PreUseGold = 0;

	bool m_isExistChange = false;



	UILabel m_CurUnitTypeNameLabel = null;
	UISpriteAnimation2 m_CurUnitSpriteAnimation2 = null;

	public void InitGUI()
	{		
		if( m_InitGUI )		return;
		m_InitGUI = true;
		
		m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 8400 );
		NGUI_IDManager.SetButtonEvent( 8401, gameObject, "CloseWindow" );

		m_CurUnitTypeNameLabel = NGUI_IDManager.FindInID<UILabel>( 8402 );
		m_CurUnitSpriteAnimation2 = NGUI_IDManager.FindInID<UISpriteAnimation2>( 8403 );



		m_KnightTabToggle = NGUI_IDManager.FindInID<UIToggle>( 8410 );
		NGUI_IDManager.SetButtonEvent( 8410, gameObject, "ClickKnightTab" );
		NGUI_IDManager.SetButtonEvent( 8411, gameObject, "ClickArcherTab" );
		NGUI_IDManager.SetButtonEvent( 8412, gameObject, "ClickMagicianTab" );
		NGUI_IDManager.SetButtonEvent( 8413, gameObject, "ClickBombermanTab" );
		NGUI_IDManager.SetButtonEvent( 8414, gameObject, "ClickCommonTab" );

		NGUI_IDManager.SetButtonEvent( 8420, gameObject, "ClickCharLevel_1_Btn" );
		NGUI_IDManager.SetButtonEvent( 8421, gameObject, "ClickCharLevel_2_Btn" );
		NGUI_IDManager.SetButtonEvent( 8422, gameObject, "ClickCharLevel_3_Btn" );
		NGUI_IDManager.SetButtonEvent( 8423, gameObject, "ClickCharLevel_4_Btn" );
		NGUI_IDManager.SetButtonEvent( 8424, gameObject, "ClickCharLevel_5_Btn" );


		for( int i=0; i<m_StatUpgradeSlots.Length; ++i )
		{
			m_StatUpgradeSlots[i] = NGUI_IDManager.FindInID<StatUpgradeSlot>( 8430 + i );
		}
		for( int i=0; i<m_CharStatSlots.Length; ++i )
		{
			m_CharStatSlots[i] = NGUI_IDManager.FindInID<CharStatSlot>( 8440 + i );
		}
	}
	void ClickKnightTab(){		OpenWindow( 0 );}
	void ClickArcherTab(){		OpenWindow( 1 );}
	void ClickMagicianTab(){	OpenWindow( 2 );}
	void ClickBombermanTab(){	OpenWindow( 3 );}
	void ClickCommonTab(){		OpenWindow( 4 );}

	void ClickCharLevel_1_Btn()
	{
		m_iPreviewLevel = 1;
		UpdateWindow();
	}
	void ClickCharLevel_2_Btn()
	{
		m_iPreviewLevel = 2;
		UpdateWindow();
	}
	void ClickCharLevel_3_Btn()
	{
		m_iPreviewLevel = 3;
		UpdateWindow();
	}
	void ClickCharLevel_4_Btn()
	{
		m_iPreviewLevel = 4;
		UpdateWindow();
	}
	void ClickCharLevel_5_Btn()
	{
		m_iPreviewLevel = 5;
		UpdateWindow();
	}

	void Start()
	{	
	}

	/// <summary>
	/// Returns 0 when the table is missing or has no points. Otherwise it returns the value at
	/// index points minus one, so 3 points reads m_LevelPerValue[2].
	/// </summary>
	public float GetStatValue( StatTypeIndex _StatType )
	{
		float fValue = 0.0f;
		LevelUpTable pLUT = Main.m_GameTableManager.Find_LUT_Table( (int)_StatType );
		if( pLUT != null )
		{
			if( pLUT.m_CurStatPoint == 0 )		fValue = 0.0f;
			else								fValue = pLUT.m_LevelPerValue[ pLUT.m_CurStatPoint - 1].fValue;
		}

		return fValue;
	}

	/// <summary>
	/// "0" shows a failure message, "1" parses the rows, and "2" or any other code does nothing.
	/// The method returns _Result unchanged.
	/// </summary>
	public string RES_UpdateStat( string _Result, string _text )
	{

		switch( _Result )
		{
		case "0":
			Main.m_MessageBoxManager.Add_Message( EditMessageType.NorMessage, "스텟분배 실패" );
			break;
		case "2":
			break;
		case "1":
			{
				string[] Rows = _text.Split( '&');
				string[][] Cells = new string[Rows.Length][];
				for( int i=0; i<Rows.Length; i++ )					Cells[i] = Rows[i].Split('`');

				// The piece after the last '&' is skipped. In each row, cell 2 is the current gold
				// and cell 1 is the comma-separated stat string.
				for( int i=0; i<Cells.Length-1; i++ )
				{
					string strCellUserIndex = Cells[i][0];
					string strCellStat = Cells[i][1];
					long iCurGold = long.Parse( Cells[i][2] );

					Main.m_UserData.m_GoldController.SetValue( iCurGold );
					Main.m_StatWindow.LoadStatString( strCellStat );
				}

				UpdateWindow();
			}
			break;
		}

		return _Result;
	}

	/// <summary>
	/// Gold is checked before the maximum, so a player who is at max and short of gold sees the
	/// gold message. Gold is taken locally here; the server only learns of it when CloseWindow
	/// sends the total.
	/// </summary>
	public void AddStat( LevelUpTable _pLUT )
	{
		if( Main.m_UserData.m_GoldController.GetValue () < _pLUT.m_CurUpgradePrice )
		{
			Main.m_NPCNotice.Add_Message( 12, GameMessageType.NorMessage, ErrorList.GetErrorText( 116 ) );
			return;
		}
		if( _pLUT.m_CurStatPoint >= _pLUT.m_MaxStatPoint )
		{
			Main.m_NPCNotice.Add_Message( 12, GameMessageType.NorMessage, ErrorList.GetErrorText( 220 ) );
			return;
		}

		m_isExistChange = true;

		m_PreUseGold += _pLUT.m_CurUpgradePrice;

		Main.m_UserData.m_GoldController.AddValue( -_pLUT.m_CurUpgradePrice );
		_pLUT.m_CurStatPoint++;
		// The price of the next point is the entry at the new point count. Going from 2 to 3
		// points out of 5 sets the price from m_LevelPerValue[3]; at max the old price is left as
		// it was.
		if( _pLUT.m_CurStatPoint < _pLUT.m_MaxStatPoint )
		{
			_pLUT.m_CurUpgradePrice = _pLUT.m_LevelPerValue[ _pLUT.m_CurStatPoint ].Price;
		}

		UpdateWindow();
	}
	



	/// <summary>
	/// Entry i of the comma list goes to table i, the same order CreateStatString writes. Missing
	/// tables are skipped, and the price is set the same way as in AddStat.
	/// </summary>
	public void LoadStatString( string _ServerStatString )
	{
		string[] StatPoints = _ServerStatString.Split( ',' );

		for( int i=0; i<StatPoints.Length; ++i )
		{

  			LevelUpTable pLUT = Main.m_GameTableManager.Find_LUT_Table( i );
		
			if( pLUT != null )
			{			
				pLUT.m_CurStatPoint = int.Parse( StatPoints[i] );
				if( pLUT.m_CurStatPoint < pLUT.m_MaxStatPoint )
				{
					pLUT.m_CurUpgradePrice = pLUT.m_LevelPerValue[ pLUT.m_CurStatPoint ].Price;
				}
			}
		}
	}



	/// <summary>
	/// Always writes 50 comma-separated counts, table 0 first, with 0 for any missing table; for
	/// example "3,0,1,..." with 49 commas.
	/// </summary>
	public string CreateStatString()
	{		
		string _StatString = string.Empty;

		int _StatCount = 50;
		for(int i=0; i<_StatCount; ++i)
		{
  			LevelUpTable pLUT = Main.m_GameTableManager.Find_LUT_Table( i );
		
			if( pLUT != null )			_StatString += string.Format( "{0}", pLUT.m_CurStatPoint );
			else						_StatString += string.Format( "0" );

			if( i != _StatCount - 1 )
				_StatString += ",";
		}

		return _StatString;
	}


	/// <summary>
	/// The flag stays true for the whole request, so CloseWindow does not start a second one in the
	/// meantime.
	/// </summary>
	IEnumerator SendAndReceive_StatUpdatePacket()
	{
		m_SentStatUpdatePacket = true;


			Main.m_QuestProcess.QuestRequirment_Lobby_UpgradeStat();

			string StatString = CreateStatString();
			
			yield return StartCoroutine( Main.m_PHPServerLayer.REQ_StatUpdate( StatString, m_PreUseGold ) );
			
			if( Main.m_PHPServerLayer.ParseDownloadData() == "1" )
			{
			}
			
		m_SentStatUpdatePacket = false;			
	}

	public void OpenWindow( int _SelectedTab )
	{
		m_CurSelectedTab = _SelectedTab;
		UpdateWindow();

		m_MainPanel.BringIn();
	}


	/// <summary>
	/// Each table of the selected type goes into the slot given by m_iSlotIndex. A slot name of
	/// "empty" hides that slot instead.
	/// </summary>
	public void UpdateWindow()
	{
		for( int i=0; i<Main.m_GameTableManager.m_LUT.Length; ++i )
		{

			LevelUpTable pLUT = Main.m_GameTableManager.m_LUT[i];

			if( pLUT == null )		continue;

 			if( pLUT.m_iStatType != m_CurSelectedTab )
				continue;

			if( pLUT.m_StatSlotName != "empty" )
			{
				m_StatUpgradeSlots[ pLUT.m_iSlotIndex ].SetData( pLUT );
				m_StatUpgradeSlots[ pLUT.m_iSlotIndex ].gameObject.SetActive( true );
			}
			else
			{
				m_StatUpgradeSlots[ pLUT.m_iSlotIndex ].gameObject.SetActive( false );
			}
		}
	}

	
	/// <summary>
	/// StartCoroutine runs the coroutine up to its first yield straight away, so the stat string
	/// and m_PreUseGold are read before they are reset below.
	/// </summary>
	public void CloseWindow()
	{
		if( m_isExistChange )
		{
			if( m_SentStatUpdatePacket == false )
			{
				StartCoroutine( SendAndReceive_StatUpdatePacket() );
			}

			m_PreUseGold = 0;
			m_isExistChange = false;
		}
		
		m_MainPanel.Dismiss();
	}

}
