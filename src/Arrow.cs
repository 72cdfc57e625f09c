/*
 * Flies a pooled projectile from a shooter to a target in FixedUpdate, then heals or damages the
 * target and explodes. Enable resets its state, and SetArrow (an InMapObject pair) or SetArrowObj
 * (bare transforms) aims it and starts tracking. Each step re-aims at the target's current
 * position plus a random offset and adds a decaying upward push, which makes the arc. Once the
 * next step would overshoot, the arrow snaps onto the target. After tracking has stopped,
 * m_FireTime counts down to Disable.
 */
using UnityEngine;

public class Arrow : MonoBehaviour 
{
	float m_UpdateTime = 0.1f;
	[HideInInspector]
	public bool m_Enable = false;

	InMapObject m_Target;
	InMapObject m_Master;
	float m_FireTime = 0f;
	Transform m_MyTransform;

	Vector3 m_vFirstDistance;
	Vector3 m_UpForce;
	bool m_NearArrowTargetFix = true;
	bool m_UpdateEnable = false;
	float m_OldTime;

	Vector3 vOldArrowDir = new Vector3(0,0,0);

    float m_TerrainHeight;

	float m_AddSpeed;
	float m_LastLength;
	Vector3 m_TargetPos;
	Vector3 m_TargetRandomAddPos;
	
	public GameObject m_Trail;

	Transform TargetObj;
	Transform MasterObj;
	bool m_isTargetisObj;
	bool m_FirstActive = true;

    bool m_TrailDisapearEnable = false;
    float m_TrailDisapearTime = 1f;


	 public void Enable()
     {
         m_Enable = true;
         gameObject.SetActive(true);
		m_Target = null;
		m_Master = null;
		m_FireTime = 0f;
		m_FirstActive = true;
		m_isTargetisObj = false;
		m_TrailDisapearEnable = false;
		m_TrailDisapearTime = 1f;
		m_NearArrowTargetFix = true;

		m_AddSpeed = 0f;
		m_LastLength = 0f;
		m_TerrainHeight = 0f;

		m_UpdateEnable = false;

		if (m_InMapObj == null) m_InMapObj = GetComponent<InMapObject>();
     }

	InMapObject m_InMapObj;

	public void Disable()
	{
		// Guard so the explosion state is set only once per shot, even if Disable is called again.
		if (m_Enable == false)
			return;
		m_Enable = false;
		m_InMapObj.SetState(OBJECTSTATE.EXPLOSION);

	}

	void Start()
	{
	    if (m_Trail)
            m_Trail.active = false;

		m_FireTime = 0.1f; // default
	}
	


	public void SetArrowObj(Transform _Target,Transform _Master,Vector3 _ArrowDir)
	{
		m_isTargetisObj = true;

		TargetObj = _Target;
		MasterObj = _Master;

		// Unlike SetArrow, this offset is not divided by 700, so the aim point strays up to 15
		// units on each axis.
		m_TargetRandomAddPos = new Vector3(Random.Range(-15f, 15f), Random.Range(-15f, 15f), 0f);
		
		m_MyTransform = transform;

		Vector3 vDirVec = _Target.position - _Master.position;

		m_UpdateEnable = true;
		// The arc push starts at half the distance, e.g. 8 units apart gives 4 up.
		m_UpForce = new Vector3(0f, vDirVec.magnitude / 2f, 0f);
		
	}
	public void SetArrow(InMapObject _Target,InMapObject _Master) 
	{
		m_Target = _Target;
		m_Master = _Master;
		
		m_MyTransform = transform;

		m_TargetRandomAddPos = new Vector3(Random.Range(-15f, 15f), Random.Range(-15f, 15f), 0f);
		// Now about ±0.021 on each axis.
		m_TargetRandomAddPos /= 700f;
		
		m_MyTransform.position = m_Master.m_FirePos.position;
		m_MyTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		
		Vector3 vDirVec = m_Target.m_AnimationMangerObj.transform.position + m_TargetRandomAddPos - m_Master.m_FirePos.position;
		
		
		// Castles and towers do not recoil; any other shooter is pushed opposite the shot.
		if (m_Master.m_ObjectType != OBJECTTYPE.ENEMYCASTLE &&
			m_Master.m_ObjectType != OBJECTTYPE.PLAYERCASTLE &&
			m_Master.m_ObjectType != OBJECTTYPE.ENEMYTOWER &&
			m_Master.m_ObjectType != OBJECTTYPE.PLAYERTOWER)
		{
			m_Master.HitDir(-vDirVec.normalized * 2f);
		}
		
		m_UpdateEnable = true;
		// The arc push is three times the distance here, e.g. 0.5 apart gives 1.5 up.
		m_UpForce = new Vector3(0f, vDirVec.magnitude * 3f, 0f);
	}
	
	/// <summary>
	/// Per-weapon multiplier on the step length; any weapon type not listed, or an arrow with no
	/// shooter (SetArrowObj), moves at 1.
	/// </summary>
	float GetWeaponMoveSpeed()
	{
		float vSpeed = 1f;

		if (m_Master == null)
			return vSpeed;

		switch (m_Master.m_WeaponType)
		{
		case WEAPONTYPE.ARROW:
			vSpeed = 0.7f;
			break;
		case WEAPONTYPE.FIREBALL:
			vSpeed = 0.5f;
			break;
		case WEAPONTYPE.BLUEBALL:
			vSpeed = 0.2f;
			break;
		case WEAPONTYPE.HEALBALL:
			vSpeed = 2.25f;
			break;
		case WEAPONTYPE.SWORDTRACE:
			vSpeed = 2.5f;
			break;
		case WEAPONTYPE.BOSSINVISIBLEATTACK:
			vSpeed = 2.0f;
			break;
		}

		return vSpeed;
	}



	void FixedUpdate () 
   	{
		if (m_Enable == false)
			return;

		if (m_Target && m_Target.isDie())
		{
			Disable();
			return;
		}

		if (m_TrailDisapearEnable)
		{
			m_TrailDisapearTime -= Time.deltaTime;
			if (m_TrailDisapearTime < 0f)
			{
			}
		}

		if (m_MyTransform == null)
			return;


		// Not tracking, e.g. after reaching a transform-only target: the arrow waits out
		// m_FireTime, then explodes.
		if (!m_UpdateEnable)
		{
			m_FireTime -= Time.deltaTime;
			if (m_FireTime < 0f)
			{
				Disable();
				return;
			}

			return;
		}

	
			m_AddSpeed += Time.deltaTime * 0.1f;
			
			if (m_UpdateEnable)
			{

				// 타겟잡고 추적
				Vector3 vArrowDir = new Vector3(0f, 0f, 0f);
				if (m_Target)
				{
					m_TargetPos = m_Target.m_AnimationMangerObj.transform.position + m_TargetRandomAddPos;
					m_TrailDisapearEnable = true;
					vArrowDir = m_TargetPos - m_MyTransform.position;
				}
				else if (m_isTargetisObj)
				{
					m_TargetPos = TargetObj.position + m_TargetRandomAddPos;
					m_TrailDisapearEnable = true;
					vArrowDir = m_TargetPos - m_MyTransform.position;
				}

				
				// Keeps 95% of the push per fixed step; after 20 steps about 36% remains, which
				// flattens the arc.
				m_UpForce = Vector3.Lerp(m_UpForce, new Vector3(0f, 0f, 0f), 0.05f);
				
				Vector3 vOldPos = m_MyTransform.position;
				
				
				// E.g. no push, m_AddSpeed 0, deltaTime 0.02 and the ARROW factor 0.7 give a
				// 0.014-unit step. m_AddSpeed grows by 0.1 per second, so after 5 s the forward
				// term is 1.5.
				Vector3 vAddArrowPos = (m_UpForce + vArrowDir.normalized * (1f + (m_AddSpeed))) * Time.deltaTime * GetWeaponMoveSpeed();
				
				
				Vector3 vMyNextPos = m_MyTransform.position + vAddArrowPos;
				
				float vNextLength1 = (vMyNextPos - vOldPos).magnitude;
				// A remaining distance shorter than the step means an overshoot, so the arrow
				// snaps onto the aim point instead.
				if (vArrowDir.magnitude < vNextLength1)
				{
					// 타겟에 닿았다.
					m_MyTransform.position += vArrowDir.normalized * vArrowDir.magnitude;
					
					m_UpdateEnable = false;
					m_TrailDisapearEnable = true;

					if (m_Target)
					{
						if ((m_Master.m_SpecificType & SPECIFICTYPE.HEAL) != 0)
						{
							m_Target.AddHP(m_Master.m_CharStatInfo.m_AttackStr);
						}
						else
						{
							float vAddDamageFinal = m_Master.m_CharStatInfo.m_AttackStr;

							bool is_critical = false;
							// Crits roll only for non-boss player shooters. d100 is 0..99, so a
							// rate of 25 crits on 0..24, and a CriticalDamage of 150 makes the
							// damage 1.5×.
							if (m_Master.m_ObjectType == OBJECTTYPE.PLAYER && !m_Master.m_CharStatInfo.m_isBoss && m_Master.m_CharStatInfo.m_CriticalPercent != 0f)
							{
								float critical_gene = m_Master.m_CharStatInfo.m_CriticalPercent;
								int d100 = Random.Range(0, 100);
								if (d100 < critical_gene)
								{
									vAddDamageFinal *= m_Master.m_CharStatInfo.m_CriticalDamage / 100f;
									is_critical = true;
								}
							}
							if (vAddDamageFinal < 0f)
							{
								vAddDamageFinal = 0f;
							}

							m_Target.AddDamage(m_Master, vAddDamageFinal, is_critical);
						}
						m_Target.HitDir(vArrowDir.normalized * 10f);
						
						Disable();
						return;
					}
					
				}  
				else
				{
					m_MyTransform.position += vAddArrowPos;
					vOldArrowDir = vArrowDir;
				}
				
				// Points local x along the distance actually moved this step, arc included.
				m_MyTransform.right = (m_MyTransform.position - vOldPos).normalized;
			}

			if (m_FirstActive)
			{
				// Reached only after a tracking step, so the trail first appears once the arrow
				// has moved.
				m_FirstActive = false;

			    if (m_Trail)
	                m_Trail.active = true;
			}

    }
}
