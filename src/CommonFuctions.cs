/*
 * Holds game-balance tables and stateless helpers that turn an item's multiple value, a unit type
 * or an upgrade percentage into grades, prices, percentages and combat stats. The item helpers
 * share one band table: each finds the band the value falls inside, then reads the grade,
 * sub-grade, success percent, bonus percent or step value from that band. The army helpers switch
 * on ARMYTYPE, either cast from an int or passed in directly. GetArmyStatValue also reads the
 * player's upgrade levels from Main.m_StatWindow, so that window must exist before it is called.
 */
using UnityEngine;

public static class CommonFuctions
{
	public static float m_fEnemyNorAttackX = 4.0f;
	public static float m_fEnemyNorHPX = 200.0f;
	public static float m_fMyBaseHPX = 1000.0f;
	
	public static float m_fEnemyBossAttackX = 120.0f;
	public static float m_fEnemyBossHPX = 8000.0f;
	
	public static float m_fEnemyLaserAttackX = 10.0f;
	public static float m_fEnemyLaserHPX = 1000.0f;
	
	public static float m_fMyBossCallPriceX = 3.0f;
	
	public static float m_fMyArmyAttackX = 10.0f;
	public static float m_fMyArmyHPX = 200.0f;
	
	public static float m_fBombermanAttackX = 3000.0f;
	public static float m_fBombermanHPX = 99999.0f;

	public static int m_iYabawePrice = 5000;
	public static int m_iYabaweJewelPrice = 5;
	public static int m_iYabaweJewelRetryPrice = 10;
	/// <summary>
	/// Six boundaries form five half-open bands, from [20,480) up to [12000,24000). The loops below
	/// stop at i&lt;5 so that i+1 stays inside the array.
	/// </summary>
	public static int[] m_ItemGradeMaxValue = {20,480,2800,6400,12000,24000};
	/// <summary>
	/// Indexed by grade minus one, so grade 1 reads 100 and grade 5 reads 5.
	/// </summary>
	public static int[] m_ItemUpgradeDefaultPercent = {100,80,50,10,5};
	/// <summary>
	/// Indexed by grade minus one, so grade 1 reads 5 and grade 5 reads 100.
	/// </summary>
	public static int[] m_ItemGradeUpgradePercent = {5,10,20,50,100};
	/// <summary>
	/// Returns the 1-based band that holds the value. Values below 20, or at 24000 and above, match
	/// no band and keep grade 1. Example: 500 lies in [480,2800), so i is 1 and the grade is 2.
	/// </summary>
	public static int GetItemGrade(float _fMultipleValue)
	{
		int _Grade = 1;
		for( int i=0; i<5; ++i )
		{
			if( _fMultipleValue >= m_ItemGradeMaxValue[i] && _fMultipleValue < m_ItemGradeMaxValue[i+1] ){
				_Grade = i+1;
			}
		}
		return _Grade;
	}
	/// <summary>
	/// Splits the value's band into ten equal steps and returns how many whole steps the value lies
	/// past the band start, from 0 to 9. Outside every band it returns 0. Example: 1000 in
	/// [480,2800) has a step of 232 and an offset of 520, which gives 2.
	/// </summary>
	public static int GetItemSubGrade(float _fMultipleValue)
	{
		int _Grade = 0;
		for( int i=0; i<5; ++i )
		{
			if( _fMultipleValue >= m_ItemGradeMaxValue[i] && _fMultipleValue < m_ItemGradeMaxValue[i+1] ){
				float _GradeOneValue = (m_ItemGradeMaxValue[i+1]-m_ItemGradeMaxValue[i])/10.0f;
				float _fAdd = _fMultipleValue-m_ItemGradeMaxValue[i];
				_Grade = (int)(_fAdd/_GradeOneValue);
			}
		}
		return _Grade;
	}
	/// <summary>
	/// The price is the value times 100, truncated, so 4.567 gives 456.
	/// </summary>
	public static int GetUpgradePrice(float _fMultipleValue)
	{
		return (int)(_fMultipleValue*100);
	}
	/// <summary>
	/// GetItemGrade returns only 1 to 5, so grade minus one always indexes within the five-entry
	/// table.
	/// </summary>
	public static int GetUpgradePercent(float _fMultipleValue)
	{
		int _Grade = GetItemGrade(_fMultipleValue);
		return m_ItemUpgradeDefaultPercent[_Grade-1];
	}
	public static int GetUpgradeAddPercent(float _fMultipleValue)
	{
		int _Grade = GetItemGrade(_fMultipleValue);
		return m_ItemGradeUpgradePercent[_Grade-1];
	}
	/// <summary>
	/// Returns one tenth of the band width, truncated to int. For 100, which lies in [20,480), that
	/// is 46; outside every band it returns 0.
	/// </summary>
	public static int GetUpGradeAddValue(float _fMultipleValue)
	{
		int _Value=0;
		for( int i=0; i<5; ++i )
		{
			if( _fMultipleValue >= m_ItemGradeMaxValue[i] && _fMultipleValue < m_ItemGradeMaxValue[i+1] ){
				_Value = (int)((m_ItemGradeMaxValue[i+1]-m_ItemGradeMaxValue[i])/10.0f);
			}
		}
		return _Value;
	}
	
	/// <summary>
	/// Unlisted types keep the default of 1.0.
	/// </summary>
	public static float GetArmyAttackSpeed(int _ArmyType)
	{
		float _fAttackSpeed=1.0f;
		switch( (ARMYTYPE)_ArmyType  )
		{
		case ARMYTYPE.KNIGHT: _fAttackSpeed=1.0f; break;
		case ARMYTYPE.ARCHER: _fAttackSpeed=0.5f; break;
		case ARMYTYPE.MAGICIAN: _fAttackSpeed=2.0f; break;
		}
		
		return _fAttackSpeed;
	}
	/// <summary>
	/// The bonus is a fixed fraction of the current experience, and other types get 0. Example: 300
	/// experience gives a knight 100.
	/// </summary>
	public static float GetArmyExpBonus(float _iCurExp, int _ArmyType)
	{
		float _fExpBonus=0.0f;
		switch( (ARMYTYPE)_ArmyType  )
		{
		case ARMYTYPE.KNIGHT: _fExpBonus=_iCurExp*(1.0f/3.0f); break;
		case ARMYTYPE.ARCHER: _fExpBonus=_iCurExp*(1.0f/30.0f); break;
		case ARMYTYPE.MAGICIAN: _fExpBonus=_iCurExp*(1.0f/15.0f); break;
		}
		
		return _fExpBonus;
	}
	/// <summary>
	/// All three treat _AddPercent as a percentage of _Original: PercentPlusValue(6, 50) is 9 and
	/// PercentMinusValue(3, 50) is 1.5.
	/// </summary>
	public static float PercentValue(float _Original, float _AddPercent)
	{
		return _Original/100.0f*_AddPercent;
	}
	public static float PercentPlusValue(float _Original, float _AddPercent)
	{
		return _Original + (_Original/100.0f*_AddPercent) ;
	}
	public static float PercentMinusValue(float _Original, float _AddPercent)
	{
		return _Original - (_Original/100.0f*_AddPercent) ;
	}
	
	
	
	/// <summary>
	/// Builds a fresh stat block from base numbers scaled by the matching upgrade percentage read
	/// from Main.m_StatWindow. Fields a case does not set keep CharStatInfo's own defaults, and
	/// unlisted types return the block as constructed.
	/// </summary>
	public static CharStatInfo GetArmyStatValue(ARMYTYPE _ArmyType)
	{
		CharStatInfo _stat = new CharStatInfo();
		switch( _ArmyType )
		{
		case ARMYTYPE.KNIGHT: 
			_stat.m_AttackStr = PercentPlusValue(6.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.KnightUpgrade));
			_stat.m_MaxHP = PercentPlusValue(180.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.KnightUpgrade));
			// A higher upgrade shortens the attack time: at 20 percent, the 3.0 base becomes 2.4.
			_stat.m_fAttackTime = PercentMinusValue(3.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.KnightUpgrade));
			
			_stat.m_AttackRange = 80.0f;
			
			_stat.m_ShieldGuardPercent =  0;
			
			_stat.m_WalkingTime = 0.8f;
			break;
		case ARMYTYPE.ARCHER: 
			_stat.m_AttackStr = PercentPlusValue(9.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.ArcherUpgrade));
			_stat.m_MaxHP = PercentPlusValue(45.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.ArcherUpgrade));
			_stat.m_fAttackTime = PercentMinusValue(3.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.ArcherUpgrade));
			
			_stat.m_AttackRange = PercentPlusValue(120.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.ArcherUpgrade));
			// The raw upgrade value becomes the critical chance itself rather than scaling a base
			// number.
			_stat.m_CriticalPercent = Main.m_StatWindow.GetStatValue(StatTypeIndex.ArcherUpgrade);
			_stat.m_CriticalDamage = PercentPlusValue(200.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.ArcherUpgrade));
			
			_stat.m_WalkingTime = 0.8f;
			break;
		case ARMYTYPE.MAGICIAN: 
			_stat.m_AttackStr = PercentPlusValue(12.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.MagicianUpgrade));
			_stat.m_MaxHP = PercentPlusValue(30.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.MagicianUpgrade));
			_stat.m_fAttackTime = PercentMinusValue(3.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.MagicianUpgrade));
			
			_stat.m_AttackRange = PercentPlusValue(140.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.MagicianUpgrade));
			_stat.m_CriticalPercent = Main.m_StatWindow.GetStatValue(StatTypeIndex.MagicianUpgrade);
			_stat.m_CriticalDamage = PercentPlusValue(200.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.MagicianUpgrade));
			
			_stat.m_WalkingTime = 0.9f;
			break;
		// This type reads the bomberman upgrade; its HP and attack time stay fixed whatever the
		// upgrade.
		case ARMYTYPE.EXPLORER: 
			_stat.m_AttackStr = PercentPlusValue(500.0f, Main.m_StatWindow.GetStatValue(StatTypeIndex.BombermanUpgrade));
			_stat.m_MaxHP = 10000.0f;
			_stat.m_fAttackTime = 1.0f;
			
			_stat.m_AttackRange = 80.0f;
			// Splash damage is likewise the raw upgrade value.
			_stat.m_SplashDamage = Main.m_StatWindow.GetStatValue(StatTypeIndex.BombermanUpgrade);
			
			_stat.m_WalkingTime = 1.5f;
			break;
		}
		
		return _stat;
	}
	
	/// <summary>
	/// The base attack scales linearly with level, so level 25 gives the base itself and a level-50
	/// knight gets 800. Unlisted types get 0.
	/// </summary>
	public static float GetMyUnitAttackValue(int _ArmyType, int _Floor, int _iLevel, WeaponItem pWeaponItem=null)
	{
		float _BaseAttackValue=0.0f;
		switch( (ARMYTYPE)_ArmyType  )
		{
		case ARMYTYPE.KNIGHT: _BaseAttackValue=  400.0f; break;
		case ARMYTYPE.ARCHER: _BaseAttackValue=  100.0f; break;
		case ARMYTYPE.MAGICIAN: _BaseAttackValue=  100.0f; break;
		}
		
		// Dividing by 25.0f avoids integer division, so level 10 gives 0.4 instead of 0.
		_BaseAttackValue *= (_iLevel/25.0f);
		
		return _BaseAttackValue;
	}
	/// <summary>
	/// Uses the same level scaling as the attack helper: a level-25 magician gets 200 and a level-5
	/// one gets 40.
	/// </summary>
	public static float GetMyUnitDefenseValue(int _ArmyType, int _Floor, int _iLevel, WeaponItem pWeaponItem=null)
	{
		float _BaseDefenseValue=0.0f;
		switch( (ARMYTYPE)_ArmyType  )
		{
		case ARMYTYPE.KNIGHT: _BaseDefenseValue = 100.0f; break;
		case ARMYTYPE.ARCHER: _BaseDefenseValue=  100.0f; break;
		case ARMYTYPE.MAGICIAN: _BaseDefenseValue = 200.0f; break;
		}
		
		_BaseDefenseValue *= (_iLevel/25.0f);
		return _BaseDefenseValue;
	}
}
