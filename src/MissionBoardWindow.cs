/*
 * Panel for a mission's explanation and target state; InitGUI finds the panel and its two labels
 * by ID once. OpenWindow brings the panel in and then calls ProcessMission, and CloseWindow
 * dismisses it. The window also holds a Mission_Guard_InTime timer and a public mission type that
 * starts as NONE.
 */
using UnityEngine;

public class MissionBoardWindow : MonoBehaviour
{
  //===============================================================================
  // Member Variables
  //===============================================================================
  NGUI_MyPanelManager       m_MainPanel = null;
  UILabel                   m_ExplainLabel = null;   // 설명
  UILabel                   m_StateLabel = null; // 목표수치
  bool                      m_InitGUI = false;
  public MISSIONTYPE        m_MissionType                 = MISSIONTYPE.NONE;
  /// <summary>
  /// Created with the window. Its timer stays disabled until SetEnable(true) is called on it.
  /// </summary>
  Mission_Guard_InTime      m_Mission_Guard_InTime        = new Mission_Guard_InTime();

  //===============================================================================
  // Function
  //===============================================================================
  public void InitGUI() {
    // Repeat calls return early, so the ID lookups happen only once.
    if ( m_InitGUI )
      return;

    m_InitGUI = true;

    m_MainPanel         = NGUI_IDManager.FindInID<NGUI_MyPanelManager>( 2200 );
    m_ExplainLabel      = NGUI_IDManager.FindInID<UILabel>( 2201 );
    m_StateLabel        = NGUI_IDManager.FindInID<UILabel>( 2202 );
  }
  //===============================================================================
  // 미션의 상태 갱신
  //===============================================================================
  public void ProcessMission() {

  }

  //===============================================================================
  // 맵의 타입에 따라서 미션의 룰을 알려줌
  //===============================================================================
  public void SetMissionType( MapFile _pMapFile ) {

  }




  public void SetEnable( bool _Enable ) {
  }
  //===============================================================================
  // Window Control
  //===============================================================================
  public void OpenWindow() {

    m_MainPanel.BringIn();

    // ProcessMission runs after the panel is brought in, on every open.
    ProcessMission(  );

  }

  public void CloseWindow() {
    m_MainPanel.Dismiss();
  }
}
