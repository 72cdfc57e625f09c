// 적이 리스폰되는 시스템

public class EnemyRespawn
{
    float m_EnemyWaveInterval = 0.0f;	
    float m_OldEnemyWaveTime;
    int   m_EnemyRespawnCnt;
    bool  m_EnemyWaveOn;
    int   m_CurEnemyWaveCnt;
    int   m_MaxEnemyWaveCnt;
    float m_OldEnemyRespawnTime;
    int   m_RespawnEnemyType1;
    int   m_RespawnEnemyType2;
    bool  m_FirstTimeEnemyRespawn = true;
    int   m_EnemyRespawnMaxCnt = 5;

    public void SetRespawnEnemyData( StageStateTable _pSST )
    {
        m_FirstTimeEnemyRespawn = true;
        // Integer division adds one to the cap every four floors, so floor 9 gives 5 + 2 = 7.
        m_EnemyRespawnMaxCnt = 5 + _pSST.m_Floor / 4;

        m_CurEnemyWaveCnt = 0;
        m_MaxEnemyWaveCnt = 10000;

        // Both timers start at this call, so respawn and wave intervals are measured from when
        // stage data is set.
        m_OldEnemyWaveTime = UnityEngine.Time.time;
        m_OldEnemyRespawnTime = UnityEngine.Time.time;
    }

    public void EnemyRespawnUpdate( XY_INT_POSITION _CurMapPos )
    {
    }
}
