/*
 * Runs a three-card item draw. StartYabawe checks the player's gold or jewels for the current draw
 * type, has Calculate3Item pick three sample weapons plus a ranked pair, resets the cards and
 * shows the panel. A coroutine started in Start polls m_State every 0.1 seconds and walks the
 * cards through PREVIEW, ROTATION, MOVECENTER, SHUFFLE and CLICKCHAST. Each state's entry block
 * runs once because SetState raises m_CurStateActiveOnce. ClickChast reveals the first ranked item
 * on the clicked card, deals the leftover samples onto the other closed cards, and asks the server
 * for the chosen weapon. RES_GetGotchaItem then turns the reply into inventory, gold and jewel
 * updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemGotchaWindow : MonoBehaviour
{

  /// <summary>
  /// Records how the window was opened. CloseWindow reads it to move a level-up stage on to
  /// SHOWLEVELUP.
  /// </summary>
  GotchaOpenType m_GotchaOpenType;
  //===============================================================================
  NGUI_MyPanelManager m_MainPanel = null;
  //===============================================================================
  GameObject m_BtnRootObj = null;
  GameObject m_RetryBtnObj = null;
  GameObject m_ResetBtnObj = null;
  UILabel m_MessgaeLabel = null;
  /// <summary>
  /// Three card slots resolved in InitGUI; each card's m_Index equals its array position.
  /// </summary>
  StageClearObtainedItemICon[] m_Cards = new StageClearObtainedItemICon[3];
  //===============================================================================
  bool m_isVisible = false;
  bool m_InitGUI = false;
  /// <summary>
  /// Current FSM state. SetState also raises m_CurStateActiveOnce so the FSM runs the state's entry
  /// block once and then clears the flag.
  /// </summary>
  ItemGotchaState m_State = ItemGotchaState.NONE;
  bool m_CurStateActiveOnce = true;
  /// <summary>
  /// The three drawn weapons, dealt to the cards by index in StartYabawe. ClickChast removes the
  /// awarded weapon and deals the rest onto closed cards.
  /// </summary>
  List<WeaponTable> m_SampleWeaponList = new List<WeaponTable>();
  /// <summary>
  /// Ranked pair built by Calculate3Item. Element 0 is what the next clicked chest reveals, and
  /// each click consumes it.
  /// </summary>
  List<WeaponTable> m_SampleWeaponSortList = new List<WeaponTable>();
  WeaponTable m_pCurSelectedItem = null;
  GotchaType m_CurGotchaType = GotchaType.GOLD;
  /// <summary>
  /// Counts chests opened in the current draw; StartYabawe resets it to zero.
  /// </summary>
  int m_ChastOpenCnt = 0;  
  //===============================================================================
  // Function
  //===============================================================================
  public void InitGUI()
  {
    // Repeat calls return early, so the lookups and button bindings happen only once.
    if ( m_InitGUI ) return;
    m_InitGUI = true;

    m_MainPanel = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 9600 );

    m_BtnRootObj = NGUI_IDManager.FindInID<Transform>( 9601 ).gameObject;
    m_RetryBtnObj = NGUI_IDManager.FindInID<Transform>( 9602 ).gameObject;
    m_ResetBtnObj = NGUI_IDManager.FindInID<Transform>( 9603 ).gameObject;
    NGUI_IDManager.SetButtonEvent( 9602, gameObject, "ClickRetry" );
    NGUI_IDManager.SetButtonEvent( 9603, gameObject, "ClickReset" );
    NGUI_IDManager.SetButtonEvent( 9604, gameObject, "ClickExit" );

    m_MessgaeLabel = NGUI_IDManager.FindInID<UILabel>( 9605 );

    // Each card comes from the ID 9610 plus its index, and its own object receives the ClickIcon
    // handler.
    for ( int i = 0; i < m_Cards.Length; i++ ) {
      m_Cards[i] = NGUI_IDManager.FindInID<StageClearObtainedItemICon>( 9610 + i );
      m_Cards[i].m_Index = i;
      NGUI_IDManager.SetButtonEvent( 9610 + i, m_Cards[i].gameObject, "ClickIcon" );
    }
  }

  void ClickReset() {


    // A retry draw is turned back into a plain jewel draw before restarting, so StartYabawe checks
    // the normal jewel price.
    if ( m_CurGotchaType == GotchaType.JEWEL_RETRY ) {
      m_CurGotchaType = GotchaType.JEWEL;
    }

    // Calls through the global window reference rather than this instance directly.
    Main.m_ItemGotchaWindow.StartYabawe();
  }

  /// <summary>
  /// Waits for the server request to finish before reading the parsed result.
  /// </summary>
  IEnumerator SendAndReceive_GetGotchaItemPacket( int _ItemIndex ) {
    string strUserID	= Main.m_UserData.m_UserInfo.m_ID;

    yield return StartCoroutine( Main.m_PHPServerLayer.REQ_GetGotchaItem( _ItemIndex, m_CurGotchaType )	);

    if ( Main.m_PHPServerLayer.ParseDownloadData() == "1" ) {

    }
  }

  public string RES_GetGotchaItem( string _Result, string _text )
  {

    // Result code 0 posts a failure message, 1 applies the records, and 2 does nothing here. The
    // code is returned unchanged in every case.
    if ( _Result == "0" ) {
      Main.m_MessageBoxManager.Add_Message( EditMessageType.NorMessage, "가차 아이템 가져오기 실패" );
    }

    //----------------------------------------------------------------
    else if ( _Result == "2" ) {

    }
    //----------------------------------------------------------------
    else if ( _Result == "1" ) {

      // Records are separated by '&' and fields by '`'. The fields are item index, weapon key,
      // quantity, gold total and jewel total. Example: "12`k`1.5`300`20&" splits into two pieces,
      // and only the first is parsed.
      string[] recieved = _text.Split( '&' );

      string[][] recordData = new string[recieved.Length][];

      for ( int i = 0; i < recieved.Length; i++ ) {
        recordData[i] = recieved[i].Split( '`' );
      }

      // The loop stops one short, so the final '&'-separated piece is never read as a record.
      for ( int i = 0; i < recordData.Length-1; i++ ) {

        int a_iItemIndex = int.Parse( recordData[i][0] );
        string a_strWeaponKey = recordData[i][1];
        // Quantity is parsed with the invariant culture, so '.' is the decimal point on any device
        // locale.
        float a_fQuantity = float.Parse( recordData[i][2], System.Globalization.CultureInfo.InvariantCulture );
        long a_lGold = long.Parse( recordData[i][3] );
        long a_lJewel = long.Parse( recordData[i][4] );

        WeaponItem wItem = new WeaponItem();

        wItem.m_pWPT = Main.m_GameTableManager.Find_WPT_Table( a_iItemIndex );
       

        // A weapon whose table entry has wear_unit_id 4 is not added to the inventory. Others are
        // added, and the returned item's table entry is set again.
        if ( wItem.m_pWPT.wear_unit_id == 4 ) {


        }
        else {
          wItem = Main.m_UserData.m_WeaponInven.AddWeaponItem( a_iItemIndex, a_strWeaponKey, a_fQuantity, 0 );
          wItem.m_pWPT = Main.m_GameTableManager.Find_WPT_Table( a_iItemIndex );
        }

        // Gold and jewels are overwritten with the server's totals on each record, so the last
        // record's values remain.
        Main.m_UserData.m_GoldController.SetValue( a_lGold );
        Main.m_UserData.m_JewelController.SetValue( a_lJewel );

      }


    }
    return _Result;
  }

  void SetMessageLabelText( string _Message )
  {
    m_MessgaeLabel.text = _Message;
  }

  public void SetGotchaType( GotchaType _GotchaType ) {
    m_CurGotchaType = _GotchaType;
  }

  /// <summary>
  /// The type is set to JEWEL_RETRY before the switch, so only the retry-price case is reached
  /// here.
  /// </summary>
  void ClickRetry() {

    SetGotchaType( GotchaType.JEWEL_RETRY );

    switch (m_CurGotchaType){
      case GotchaType.GOLD :
        if (Main.m_UserData.m_GoldController.GetValue() < CommonFuctions.m_iYabawePrice) {
         Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA, 
                                      GameMessageType.NorMessage, ErrorList.GetErrorText( 116 ) );
          return;
        }
        break;

      case GotchaType.JEWEL :
        if (Main.m_UserData.m_JewelController.GetValue() < CommonFuctions.m_iYabaweJewelPrice) {
          Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA,
                                       GameMessageType.NorMessage, ErrorList.GetErrorText( 105 ) );
          return;
        }
        break;

      case GotchaType.JEWEL_RETRY :
        if (Main.m_UserData.m_JewelController.GetValue() < CommonFuctions.m_iYabaweJewelRetryPrice) {
          Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA,
                                       GameMessageType.NorMessage, ErrorList.GetErrorText( 105 ) );
          return;
        }
        break;
    }

    // Open 되어 있는거는 제자리로 돌아가고 버튼 비활성화
    for (int i = 0; i < m_Cards.Length; i++) {
      if ( m_Cards[i].m_isOpen ) {
        m_Cards[i].MoveDown();
      }
    }

    // PREVIEW replays the animation only for cards still closed. The retry button stays hidden
    // until StartYabawe runs again with a jewel draw.
    SetState( ItemGotchaState.PREVIEW );
    m_RetryBtnObj.gameObject.SetActive( false );
  }

  void ClickExit() {
    CloseWindow();
  }

  /// <summary>
  /// Raising the flag makes the FSM run the new state's entry block on its next tick, within about
  /// 0.1 seconds.
  /// </summary>
  public void SetState( ItemGotchaState _State ) {

    m_State = _State;

    m_CurStateActiveOnce = true;

  }


  void Start()
  {
    // Starting the coroutine by name allows StopCoroutine to stop it by the same name.
    StartCoroutine( "FSM" );
  }

  /// <summary>
  /// Expects at least one entry left in m_SampleWeaponSortList, because each click consumes element
  /// 0.
  /// </summary>
  public void ClickChast( int _ChastIndex )
  {


    m_Cards[_ChastIndex].SetItem( m_SampleWeaponSortList[0] );
    m_pCurSelectedItem = m_SampleWeaponSortList[0];

    m_ChastOpenCnt++;

    // Removing the revealed weapon from the unranked list keeps the cards dealt below from
    // repeating it.
    m_SampleWeaponList.Remove( m_SampleWeaponSortList[0] );
    m_SampleWeaponSortList.RemoveAt( 0 );

    List<StageClearObtainedItemICon>	NoneOpenCard = new List<StageClearObtainedItemICon>();


    // Collects the closed cards other than the clicked one, in array order.
    for (int i = 0;  i < m_Cards.Length; i++) {

      if ( m_Cards[i].m_isOpen == false && m_Cards[i].m_Index != _ChastIndex ) {
        NoneOpenCard.Add( m_Cards[i] );
      }
    }

    // Example: samples A, B, C with ranked pair B, A. Clicking card 1 shows B there, and closed
    // cards 0 and 2 receive A and C.
    for ( int i = 0; i < NoneOpenCard.Count; i++ ) {
      NoneOpenCard[i].SetItem( m_SampleWeaponList[i] );
    }



    // The server request carries the awarded weapon's weapon_id and the current draw type.
    StartCoroutine( SendAndReceive_GetGotchaItemPacket( m_pCurSelectedItem.weapon_id ) );
  }

  /// <summary>
  /// Polls every 0.1 seconds. States whose entry blocks wait yield inside the switch, which pauses
  /// polling until they move on.
  /// </summary>
  IEnumerator FSM()
  {
    while ( true ) {

      yield return new WaitForSeconds( 0.1f );

      switch(m_State ) {
        //===============================================================================================
        // 기본 가차 대기
        //===============================================================================================
        case ItemGotchaState.NONE :
          if ( m_CurStateActiveOnce ) m_CurStateActiveOnce = false;
          break;
        //===============================================================================================
        // 숨겨진 아이템들을 미리보여줌
        //===============================================================================================
        case ItemGotchaState.PREVIEW :
        if ( m_CurStateActiveOnce ) {

          m_CurStateActiveOnce = false;

          m_BtnRootObj.SetActive( false );
          SetMessageLabelText( string.Empty );

          // If any card is already open, the pause before rotating drops from 0.5 to 0.25 seconds.
          bool isExistOpenChast = false;

          for ( int i = 0; i < m_Cards.Length; i++ ) {
            if ( m_Cards[i].m_isOpen ) {
              isExistOpenChast = true;
            }
          }

          if ( isExistOpenChast ) {
            yield return new WaitForSeconds( 0.25f );
          }
          else {
            yield return new WaitForSeconds( 0.5f );
          }

          
          SetState( ItemGotchaState.ROTATION );

        }

        
        break;
        //===============================================================================================
        //===============================================================================================
        case ItemGotchaState.ROTATION :
        if ( m_CurStateActiveOnce ) {

          m_CurStateActiveOnce = false;

          // 카드 돌려주고
          for ( int i = 0; i < m_Cards.Length; i++ ) {
            // Only closed cards rotate, gather and shuffle, so an opened card stays where it is
            // during a retry.
            if (m_Cards[i].m_isOpen == false) {
              m_Cards[i].ShowChast();
            }
          }

          yield return new WaitForSeconds( 0.25f );
          SetState( ItemGotchaState.MOVECENTER );

        }

        break;
        //===============================================================================================
        //===============================================================================================
        case ItemGotchaState.MOVECENTER :
        if ( m_CurStateActiveOnce ) {

          m_CurStateActiveOnce = false;

          // 카드 가운데로 모아주고
          for ( int i = 0; i < m_Cards.Length; i++ ) {
            if ( m_Cards[i].m_isOpen == false ) {
              m_Cards[i].MoveCenter();
            }
          }

          yield return new WaitForSeconds( 0.25f );
          SetState( ItemGotchaState.SHUFFLE );
        }

        break;
        //===============================================================================================
        //===============================================================================================
        case ItemGotchaState.SHUFFLE :
        if ( m_CurStateActiveOnce ) {

          m_CurStateActiveOnce = false;
          
          // Counts the closed cards so that each one shuffles with its position among them.
          // Example: with card 1 open, cards 0 and 2 shuffle as 0 of 2 and 1 of 2.
          int iMaxCnt = 0;
          for ( int i = 0; i < m_Cards.Length; i++ ) {
            if ( m_Cards[i].m_isOpen == false ) {
              iMaxCnt++;
            }
          }

          int iCnt = 0;
          // 카드 섞어주고
          for ( int i = 0; i < m_Cards.Length; i++ ) {
            if ( m_Cards[i].m_isOpen == false ) {
            m_Cards[i].Shuffle( iCnt, iMaxCnt );
            iCnt++;
            }
          }



          yield return new WaitForSeconds( 0.25f );

          // After the shuffle pause, a notice and the label prompt are shown. The FSM then moves
          // to CLICKCHAST, which makes the cards clickable.
          Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA,
                                                        GameMessageType.Notice,
                                                       ErrorList.GetErrorText( 205 ) );

          SetMessageLabelText( ErrorList.GetErrorText( 206 ) );

          SetState( ItemGotchaState.CLICKCHAST );
        }
        break;

        //===============================================================================================
        //===============================================================================================
        case ItemGotchaState.CLICKCHAST :

        if ( m_CurStateActiveOnce ) {
          m_CurStateActiveOnce = false;

          SetChastOpenAble( true );

        }

        break;

        //===============================================================================================
        //===============================================================================================
        case ItemGotchaState.OPENCHAST :
        if ( m_CurStateActiveOnce ) {
          m_CurStateActiveOnce = false;

        }

        break;

        //===============================================================================================
        //===============================================================================================
        case ItemGotchaState.OPENEND :
        // Shows the buttons. The reset button appears only after JEWEL_RETRY or GOLD draws, and
        // every card then shows its item.
        if ( m_CurStateActiveOnce ) {
          m_CurStateActiveOnce = false;

          m_BtnRootObj.SetActive( true );

          if ( m_CurGotchaType == GotchaType.JEWEL_RETRY || m_CurGotchaType == GotchaType.GOLD )
            m_ResetBtnObj.gameObject.SetActive( true );


          SetMessageLabelText( ErrorList.GetErrorText( 207 ) );

          for ( int i = 0; i < m_Cards.Length; i++ ) {
            m_Cards[i].ShowItem();
          }



        }
        break;


      }//End Switch
    }//End While
  }


  public void SetChastOpenAble( bool _isAble )
  {

    for (int i = 0; i < m_Cards.Length; i++) {
      m_Cards[i].SetOpenAble( _isAble );
    }

  }

  void Update()
  {

  }

  /// <summary>
  /// Fills m_SampleWeaponList with three weapons and m_SampleWeaponSortList with an ordered pair
  /// from them. item1 comes from grades 3 to 5 and item3 from grade 1. item2 comes from grades 1 to
  /// 3 for JEWEL and from grade 1 for GOLD.
  /// </summary>
  void Calculate3Item()
  {
    m_SampleWeaponList.Clear();
    m_SampleWeaponSortList.Clear();

    WeaponTable item1 = null;
    WeaponTable item2 = null;
    WeaponTable item3 = null;

    // GOLD halves every threshold below. JEWEL and any other type keep 1.0.
    float fGotchaRatio = 1.0f;
    switch ( m_CurGotchaType ) {
      case GotchaType.GOLD :
        fGotchaRatio = 0.5f;
      break;
      case GotchaType.JEWEL :
        fGotchaRatio = 1.0f;
      break;
    }



    int LotRank = UnityEngine.Random.Range( 0, 1000 );
    bool isAllGrade1Item = false;

    // Draw types other than JEWEL and GOLD add nothing to the sample list here.
    if ( m_CurGotchaType == GotchaType.JEWEL ) {
      item1 = Main.m_GameTableManager.GetRandomItem_Grade( 3, 5 );
      item2 = Main.m_GameTableManager.GetRandomItem_Grade( 1, 3 );
      item3 = Main.m_GameTableManager.GetRandomItem_Grade( 1, 1 );

      m_SampleWeaponList.Add( item1 );
      m_SampleWeaponList.Add( item2 );
      m_SampleWeaponList.Add( item3 );

      isAllGrade1Item = true;


    }

    if ( m_CurGotchaType == GotchaType.GOLD ) {
      item1 = Main.m_GameTableManager.GetRandomItem_Grade( 3, 5 );
      item2 = Main.m_GameTableManager.GetRandomItem_Grade( 1, 1 );
      item3 = Main.m_GameTableManager.GetRandomItem_Grade( 1, 1 );

      m_SampleWeaponList.Add( item1 );
      m_SampleWeaponList.Add( item2 );
      m_SampleWeaponList.Add( item3 );

      isAllGrade1Item = true;

    }


    // iRand runs from 0 to 999 and picks the pair by thresholds. For JEWEL: below 10 gives item1
    // then item2, below 50 item2 then item1, below 100 item3 then item1, below 300 item2 then
    // item3, and otherwise item3 then item2. For GOLD the bounds are 5, 25, 50 and 150, so iRand
    // 30 gives item3 then item1.
    int iRand = UnityEngine.Random.Range( 0, 1000 );

    bool isGetItem = false;

    // isGetItem stops the later, wider checks from adding a second pair.
    if ( iRand < 10 * fGotchaRatio ) {
      m_SampleWeaponSortList.Add( item1 );
      m_SampleWeaponSortList.Add( item2 );
      isGetItem = true;

    }
    if ( iRand < 50 * fGotchaRatio && isGetItem == false ) {
      m_SampleWeaponSortList.Add( item2 );
      m_SampleWeaponSortList.Add( item1 );
      isGetItem = true;

    }
    if ( iRand < 100 * fGotchaRatio && isGetItem == false ) {
      m_SampleWeaponSortList.Add( item3 );
      m_SampleWeaponSortList.Add( item1 );
      isGetItem = true;

    }
    if ( iRand < 300 * fGotchaRatio && isGetItem == false ) {
      m_SampleWeaponSortList.Add( item2 );
      m_SampleWeaponSortList.Add( item3 );
      isGetItem = true;

    }

    if (isGetItem == false) {
      m_SampleWeaponSortList.Add( item3 );
      m_SampleWeaponSortList.Add( item2 );
    }


   
  }

  //=============================================================
  // Yabawe 오픈
  //=============================================================
  public void OpenWindow( GotchaOpenType _GotchaOpenType )
  {
    // A Yabawe-type open only posts a notice and returns, without starting a draw.
    m_GotchaOpenType = _GotchaOpenType;

    if ( m_GotchaOpenType == GotchaOpenType.Yabawe ) {
      Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA, GameMessageType.YABAWE, ErrorList.GetErrorText( 208 ) );
      return;
    }

    // A retry left over from an earlier draw starts as a new jewel draw, as ClickReset does.
    if ( m_CurGotchaType == GotchaType.JEWEL_RETRY ) {
      m_CurGotchaType = GotchaType.JEWEL;
    }

    StartYabawe();

  }

  /// <summary>
  /// Each draw type compares its own price with the current balance and posts a notice instead of
  /// starting when the balance is short.
  /// </summary>
  public void StartYabawe()
  {
    switch (m_CurGotchaType){
      case GotchaType.GOLD :
          if (Main.m_UserData.m_GoldController.GetValue() < CommonFuctions.m_iYabawePrice) {
           Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA,
                                        GameMessageType.NorMessage, ErrorList.GetErrorText( 116 ) );
            return;
          }
        break;

      case GotchaType.JEWEL :
        if (Main.m_UserData.m_JewelController.GetValue() < CommonFuctions.m_iYabaweJewelPrice) {
          Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA,
                                       GameMessageType.NorMessage, ErrorList.GetErrorText( 105 ) );
          return;
        }
        break;

      case GotchaType.JEWEL_RETRY :
        if (Main.m_UserData.m_JewelController.GetValue() < CommonFuctions.m_iYabaweJewelRetryPrice) {
          Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA,
                                       GameMessageType.NorMessage, ErrorList.GetErrorText( 105 ) );
          return;
        }
        break;
    }

    Main.m_QuestProcess.QuestRequirment_Lobby_Yabawe();

    // The items must be rolled before the card loop below, because the cards read
    // m_SampleWeaponList by index.
    m_ChastOpenCnt              = 0;
    Calculate3Item();

    // 초기화
    for ( int i = 0; i < m_Cards.Length; i++ ) {
      m_Cards[i].SetItem( m_SampleWeaponList[i] );
      m_Cards[i].Reset();
    }

    for ( int i = 0; i < m_Cards.Length; i++ ) {
      // Each card's default position comes from its index and the total card count.
      m_Cards[i].SetDefaultPos( i, m_Cards.Length );
    }

    m_BtnRootObj.SetActive( false );
    

    // Only a JEWEL draw offers retry; the reset button stays hidden until OPENEND.
    if ( m_CurGotchaType == GotchaType.JEWEL ) {
      m_RetryBtnObj.gameObject.SetActive( true );
    }
    else {
      m_RetryBtnObj.gameObject.SetActive( false );
    }
    m_ResetBtnObj.gameObject.SetActive( false );



    // PREVIEW starts the card animation on the FSM's next tick.
    SetState( ItemGotchaState.PREVIEW );

    m_MainPanel.BringIn();

    m_isVisible       = true;

    Main.m_NPCNotice.Add_Message( ChatScriptType.GOTCHA, GameMessageType.Notice,
                                    ErrorList.GetErrorText( 209 ) );
  }


  // Fade Out 되면서 닫힘
  public void CloseWindow() {
    // Clears NPC notices and hides the panel. When the window was opened for a level-up, it also
    // moves the stage to SHOWLEVELUP.
    Main.m_NPCNotice.DeleteNpcNoticeMessage();

    m_MainPanel.Dismiss();
    m_isVisible = false;


    switch (m_GotchaOpenType){
      case GotchaOpenType.StageOfLevelUp :
        Main.m_Stage.SetState( GAMEROOMSTATE.SHOWLEVELUP );
        break;
    }
  }


}
