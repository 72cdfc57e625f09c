using UnityEngine;

/// <summary>
/// Data for one stacked unit, shared with the puzzle window by m_StackCharIndex.
/// </summary>
public class StackCharInfo {
    public ARMYTYPE m_ArmyType;
    public int m_Level;
    public int m_StackCharIndex;

    // 포폴창에서 이미 생성 했는지 체크
    public bool m_isAddPuzzleCharList = false;
}
