/*
 * Only holds four effect GameObject references set in the Inspector; it has no behavior.
 */
using UnityEngine;

public class EffectLink : MonoBehaviour
{
	public GameObject m_StageResultStarExplotionEffect;
	public GameObject m_InGameEnemyDieEffect;
	public GameObject m_PlayerRespawnEffect;
	public GameObject m_ExplotionEnemyBaseEffect;

	void Start()
	{
	}

	void Update()
	{
	}
}
