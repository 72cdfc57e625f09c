/*
 * Holds one stage result: the stage index, stars, gold gained and current gold, the clear flag,
 * and base and added experience for three entries.
 */
using UnityEngine;

public class StageClearData
{
    public int m_StageIndex;
    public int m_StarCnt;
    public int m_iObtainedGold;
    public long m_iCurGold;
    public bool m_isClearStage = false;

    public int[] m_DefaultExp = new int[3];
    public int[] m_AddExp = new int[3];
}
