using UnityEngine;

/// <summary>
/// Per-unit stats shared by combat code.
/// </summary>
public class CharStatInfo
{
	public float m_AttackPower;
	public float m_DefensivePower;
	public float m_MaxHP;
	public float m_MaxExp;
	public float m_CurHP;
	public float m_WalkingTime;
	/// <summary>
	/// A target at this local distance or farther is dropped by FireSystem.
	/// </summary>
	public float m_AttackRange;
	/// <summary>
	/// The minimum number of seconds between shots in FireSystem.
	/// </summary>
	public float m_fAttackTime;
	public float m_AttackStr; // 방패 무시할 수 있는 비율 공격 방어력 다 무시 보스몬스터만 소유
	public float m_fDefense; // 실제 방어력

	public float m_DetectRange; // 공격 범위

	public float m_ShieldGuardPercent; // 방패 몇 퍼센트 켜는지 알려줌
	public float m_CriticalPercent; // 크리티컬 확률
	public float m_CriticalDamage; // 크리티컬 강도
	public float m_SplashDamage; // 광역 공격
	public float m_fAttackTimeOri;
	public float m_WalkingTimeOri;
	/// <summary>
	/// A boss keeps replaying its attack animation between shots.
	/// </summary>
	public bool m_isBoss = false;
	public float m_Exp = 0.0f;
	public float m_MoveDelay = 0.0f;
	public int m_CurLevel = 1;
}
