/*
 * Tracks the allied and enemy units on the map, drives an animated gauge with a one-to-three star
 * rating, and decides when the stage is cleared. AddUnit and DeleteUnit keep the two lists
 * current. Removing the last enemy outside challenge mode, when no living enemy castle is found,
 * sets the stage to STAGECLEAR. SetManGaugeValue records a new target and restarts the
 * interpolation, and Update eases the slider from the old value to that target over about one
 * second. Reset empties both lists and zeroes the gauge state.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurManCnt : MonoBehaviour
{
  public UISlider m_CurManGauge;
  public UILabel m_CurManCntLabel;

  /// <summary>
  /// The value currently shown on the slider. The start field is where the running animation began,
  /// and the target field is where it ends.
  /// </summary>
  float m_CurManGaugeValue = 0;
  float m_StartManGaugeValue = 0;
  float m_TargetManGaugeValue = 0;

  /// <summary>
  /// Interpolation progress. It is 0 when an animation starts and passes 1 after roughly one second
  /// of frames.
  /// </summary>
  public float m_CurManGaugeValueT = 0;


  public List<InMapObject> m_AlliesList = new List<InMapObject>();
  public List<InMapObject> m_EnemyList = new List<InMapObject>();

  /// <summary>
  /// Derived from the last target passed to SetManGaugeValue: 1 below 0.6, 2 from 0.6, and 3 from
  /// 0.8.
  /// </summary>
  public int m_CurStarCnt = 1;

  public bool isExistEnemy()
  {

    if (m_EnemyList.Count > 0) {
      return true;
    }
    return false;

  }

  public void Reset()
  {
    m_AlliesList.Clear();
    m_EnemyList.Clear();

    m_CurManGaugeValue        = 0.0f;
    m_StartManGaugeValue      = 0.0f;
    m_TargetManGaugeValue     = 0.0f;

    Main.m_MyBossHPAndSkillWindow.m_CurManCnt.SetManGaugeValue( 0 );
    m_CurManGaugeValueT       = 0.0f;
    UpdateUI();
  }

  public int GetStarCnt()
  {
    return m_CurStarCnt;
  }

  public void SetManGaugeValue( float _TargetValue )
  {
    m_TargetManGaugeValue = _TargetValue;

    // Starting from the displayed value rather than the old target lets a new target interrupt a
    // running animation without a visible jump.
    m_StartManGaugeValue  = m_CurManGaugeValue;
    m_CurManGaugeValueT   = 0.0f;

    m_CurStarCnt = 1;

    // Example: a target of 0.7 passes only this check and gives 2 stars. A target of 0.85 also
    // passes the next check and ends at 3.
    if ( _TargetValue >= 0.6f ) {
      m_CurStarCnt = 2;
    }

    if ( _TargetValue >= 0.8f ) {
      m_CurStarCnt = 3;
    }

    // All three star images are greyed first, and then the first m_CurStarCnt are set to white.
    // This way a lower count also dims stars lit earlier. It relies on m_StarImage having at least
    // three entries.
    for (int i = 0; i < 3; i++) {
      Main.m_MyBossHPAndSkillWindow.m_StarImage[i].color = new Color32( 128, 128, 128, 255 );
    }

    for (int i = 0; i < m_CurStarCnt; i++) {
      Main.m_MyBossHPAndSkillWindow.m_StarImage[i].color = new Color32( 255, 255, 255, 255 );
    }
  }

  void Update()
  {
    // Dividing by 1.0 makes a full animation last one second of frame time.
    m_CurManGaugeValueT += Time.deltaTime / 1.0f;

    // Once T passes 1, the slider is no longer written until SetManGaugeValue resets T.
    if ( m_CurManGaugeValueT <= 1.0f ) {
      m_CurManGaugeValue = Mathf.Lerp( m_StartManGaugeValue, m_TargetManGaugeValue, m_CurManGaugeValueT );
      m_CurManGauge.value = m_CurManGaugeValue;
    }
  }

  void UpdateUI()
  { 

    // Sums attack strength plus current HP for every ally and for every enemy that is not a boss.
    float iAllies = 0;
    float iEnemy = 0;

    for (int i = 0; i < m_AlliesList.Count; i++) {
      iAllies += m_AlliesList[i].m_CharStatInfo.m_AttackStr + m_AlliesList[i].m_CharStatInfo.m_CurHP;
	  }

    for (int i = 0; i < m_EnemyList.Count; i++) {
      if (m_EnemyList[i].m_CharStatInfo.m_isBoss == false)
        iEnemy += m_EnemyList[i].m_CharStatInfo.m_AttackStr + m_EnemyList[i].m_CharStatInfo.m_CurHP;
    }
  }



  /// <summary>
  /// Object types other than PLAYER and ENEMY join neither list, but UpdateUI still runs.
  /// </summary>
  public void AddUnit( OBJECTTYPE _ObjType, InMapObject _pInMapObject )
  {
    if ( _ObjType == OBJECTTYPE.PLAYER )
      m_AlliesList.Add( _pInMapObject );

    if ( _ObjType == OBJECTTYPE.ENEMY )
      m_EnemyList.Add( _pInMapObject );

    UpdateUI();
  }

  public void DeleteUnit( OBJECTTYPE _ObjType, InMapObject _pInMapObject )
  {

    if ( _ObjType == OBJECTTYPE.PLAYER ) {
      m_AlliesList.Remove( _pInMapObject );
      // AlliesAliveCheck runs after every player removal, whether or not the object was in the
      // list.
      Main.m_ChallengeManger.AlliesAliveCheck();
    }


    if ( _ObjType == OBJECTTYPE.ENEMY ) {
      m_EnemyList.Remove( _pInMapObject );

      // Stage-clear detection happens only outside challenge mode.
      if (Main.m_ChallengeManger.isChallengeMode() == false) {

      bool Visible = true;

      // An enemy castle that is found and still alive keeps Visible false and blocks the clear.
      // With no castle found, or a dead one, the clear depends only on the enemy list being empty.
      InMapObject pEnemyCastle = Main.m_Stage.FindObj( OBJECTTYPE.ENEMYCASTLE, -1, -1 );

        if (pEnemyCastle != null) {
          if ( pEnemyCastle.isDie() == false) {
            Visible = false;
          }
        }

        // The enemy count is read through the global window's CurManCnt rather than through this
        // instance's own list.
        if (Main.m_MyBossHPAndSkillWindow.m_CurManCnt.m_EnemyList.Count <= 0 && Visible == true) {
          Main.m_Stage.SetState( GAMEROOMSTATE.STAGECLEAR );
        }

      
      }
    }

    UpdateUI();
  }
}
