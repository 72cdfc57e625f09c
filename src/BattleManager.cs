/*
 * Holds the player and enemy castle objects with their respawn map positions, and picks a target
 * for a unit. FindNearEnemy is static and reads the stage's object list through Main, so it needs
 * no BattleManager instance.
 */
using UnityEngine;

public class BattleManager : MonoBehaviour 
{
	public InMapObject m_pPlayerCastle = null;
	public InMapObject m_pEnemyCastle = null;

	public XY_INT_POSITION m_PlayerRespawnPos;
	public XY_INT_POSITION m_EnemyRespawnPos;


	public void SetPlayerCastle(InMapObject _CastleInMapObj)
	{
		m_pPlayerCastle = _CastleInMapObj;
		// The respawn position is copied from the castle at the moment it is set, so later moves
		// of the castle do not change it.
		m_PlayerRespawnPos = m_pPlayerCastle.m_CurMapPosition;
	}

	public void SetEnemyCastle(InMapObject _CastleInMapObj)
	{
		m_pEnemyCastle = _CastleInMapObj;
		m_EnemyRespawnPos = m_pEnemyCastle.m_CurMapPosition;
	}

	public int GetPlayerCastleLevel()
	{
		if(m_pPlayerCastle != null)
			return m_pPlayerCastle.m_CharStatInfo.m_CurLevel;

		return 1;   // 기둥을 파괴하기전에 응전 호출이 오는 경우
	}

	/// <summary>
	/// Returns the closest live object within _fRange that _Source's target mask accepts, or null.
	/// An ordinary target inside attack range is returned at once. A boss or enemy castle inside
	/// attack range raises the distance to beat by 60, plus the boss's current HP, so a farther
	/// ordinary target can still replace it: a boss at 3 with 100 HP sets the bar to 163.
	/// </summary>
	public static InMapObject FindNearEnemy(InMapObject _Source, float _fRange)	
	{
		InMapObject pNearEnemy = null;

		float fDist = 9999.0f;  //선택될 적까지 의 거리                           

		for (int i = 0; i < Main.m_Stage.m_InMapObjects.Count; i++)
		{		            
			if(Main.m_Stage.m_InMapObjects[i].isDie()) continue;

			if (Main.m_Stage.m_InMapObjects[i] != _Source)            {

				if ((_Source.m_TargetList & Main.m_Stage.m_InMapObjects[i].m_ObjectType) == 0) continue;	

				// 힐러인데 체력이 다찬 애들은 놔둔다.
				if ((_Source.m_SpecificType & SPECIFICTYPE.HEAL) != 0)	
				{
					if (Main.m_Stage.m_InMapObjects[i].m_CharStatInfo.m_CurHP >= Main.m_Stage.m_InMapObjects[i].m_CharStatInfo.m_MaxHP)	continue;
				}

				float fTemp = (_Source.gameObject.transform.localPosition - Main.m_Stage.m_InMapObjects[i].gameObject.transform.localPosition).magnitude;
				
				if(fTemp <= _fRange && fTemp < fDist)
				{
					fDist = fTemp;
					pNearEnemy = Main.m_Stage.m_InMapObjects[i];


					if (fTemp <= _Source.m_CharStatInfo.m_AttackRange)
					{
						if (Main.m_Stage.m_InMapObjects[i].m_ObjectType == OBJECTTYPE.ENEMY && Main.m_Stage.m_InMapObjects[i].m_CharStatInfo.m_isBoss)
						{
							fDist += 60.0f;
							fDist += Main.m_Stage.m_InMapObjects[i].m_CharStatInfo.m_CurHP;
						}
						else if (Main.m_Stage.m_InMapObjects[i].m_ObjectType == OBJECTTYPE.ENEMYCASTLE)
						{
							fDist += 60.0f;
						}
						else
						{
							return pNearEnemy;
						}
					}
				}
			}
		}
		return pNearEnemy;
	}


	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	}

}
