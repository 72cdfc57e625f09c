/*
 * Countdown timer for a timed guard mission, set in minutes, kept in seconds and formatted as
 * text. While enabled, Update subtracts the Time.time elapsed since its previous call, so it has
 * to be called regularly. SetEnable resets the reference time when switching from off to on, so
 * time spent disabled is not counted.
 */
using UnityEngine;

public class Mission_Guard_InTime
{
  public float m_fLeftTimeSecond    = 0.0f;  // 남은 시간.

  private bool m_Enable             = false;  // 미션의 상태
  private float m_LastUpdateTime    = 0;  // 마지막 업데이트 시간
  public void SetEnable( bool _Enable ) {
    // Only the off-to-on switch resets the reference time; enabling an already enabled timer keeps
    // the existing reference.
    if ( m_Enable == false && _Enable == true ) {
      m_LastUpdateTime = Time.time;
    }
    m_Enable = _Enable;
  }
  //==========================================================================
  // 레벨 선택시 게임룸이 받은 미션룸의 목표 시간
  //==========================================================================
  public void Set_LeftTimer( int _LeftTimeMinute ) {

    // Example: 3 minutes becomes 180 seconds.
    m_fLeftTimeSecond = (float)_LeftTimeMinute *60.0f;
    
  }
  //==========================================================================
  // 시간을 문자열로
  //==========================================================================  
  public string Get_StringLeftTime() {
    // Example: 3725.6 seconds truncates to 3725, which gives 62 minutes and 5 seconds, then 1 hour
    // and 2 minutes, shown as "1:02:05". Under an hour the format is mm:ss, so 125 seconds shows
    // as "02:05".
    int iHour, iMinute;

    int iSecond = (int)m_fLeftTimeSecond;

    iMinute = (int)( m_fLeftTimeSecond / 60.0f );

    iSecond = iSecond % 60;

    iHour = iMinute / 60;
    iMinute = iMinute % 60;

    string strMin = string.Format( "{0:00}:{1:00}", iMinute , iSecond);
    if ( iHour > 0 )
      strMin = string.Format( "{0}:{1:00}:{2:00}", iHour, iMinute , iSecond);
      
    return strMin;
  }

  public void Update() {
    if ( m_Enable ) {
      // Subtracting the time since the last call, rather than one frame's deltaTime, counts
      // correctly even when calls skip frames. The remaining time can drop below zero.
      m_fLeftTimeSecond -= Time.time - m_LastUpdateTime;
      m_LastUpdateTime = Time.time;
    }
  }

}
