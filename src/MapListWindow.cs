/*
 * Lets the user pick a map index from a popup list and open that map. OpenWindow shows the panel
 * and refills the list with each map's index as text. A selection stores the chosen string through
 * the popup's onChange. ClickOpenMap parses that string back to an int for the map manager and
 * closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapListWindow : MonoBehaviour
{
  NGUI_MyPanelManager m_MainPanel = null;

  UIPopupList m_MapListPopUpList = null;

  /// <summary>
  /// Set only by OnSelectionChange, and parsed as an int by ClickOpenMap.
  /// </summary>
  string m_SelectMapName;
  bool m_InitGUI = false;


  public void InitGUI()
  {
    if ( m_InitGUI )
      return;

    m_InitGUI = true;

    m_MainPanel         = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 1600 );
    NGUI_IDManager.SetButtonEvent( 1602, gameObject, "ClickOpenMap" );
    NGUI_IDManager.SetButtonEvent( 1603, gameObject, "CloseWindow" );

    m_MapListPopUpList = NGUI_IDManager.FindInID<UIPopupList>( 1601 );
    // The InitGUI guard keeps this handler from being subscribed twice.
    EventDelegate.Add( m_MapListPopUpList.onChange, OnSelectionChange );

  }
  //=======================================================================
  // 팝업 리스트 갱신.
  //=======================================================================
  void OnSelectionChange()
  {
    m_SelectMapName = m_MapListPopUpList.value;
    print( "onselectionchange" );
  }

  public string GetSelectedMapName()
  {
    return m_SelectMapName;
  }



  //=======================================================================
  // 맵 열기
  //=======================================================================
  void ClickOpenMap()
  {
    Main.m_MapManager.OpenMap( int.Parse(m_SelectMapName) );
    CloseWindow();
  }

  //=======================================================================
  // 맵리스트에서 가져온정보로 갱신
  //=======================================================================
  public void UpdateMapList( List<MapFile> _MapList )
  {
    // Clearing first keeps a reopened window from duplicating entries. Indices are stored as
    // strings and parsed back when a map opens.
    m_MapListPopUpList.items.Clear();
    print( "맵 리스트 갱신" );
    for (int i = 0; i < _MapList.Count; i++) {
      m_MapListPopUpList.items.Add( _MapList[i].m_MapIndex.ToString() );
    }
  }
  //=======================================================================
  // Window Control
  //=======================================================================

  public void OpenWindow()
  {

    m_MainPanel.BringIn();

    // The list is rebuilt from the map manager every time the window opens.
    UpdateMapList( Main.m_MapManager.GetMapList() );
  }

  public void CloseWindow()
  {
    m_MainPanel.Dismiss();
  }
}
