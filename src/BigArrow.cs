/*
 * Flies one arrow with simple ballistics once ArrowController has called SetEnable(true) and then
 * SetDir: speed along the aim direction plus a growing downward pull, turned each frame to face
 * its motion. It expires after 3 seconds or on its first enemy hit, then deactivates itself so it
 * can be launched again.
 */
using UnityEngine;

public class BigArrow : MonoBehaviour
{
	bool m_Enable = false;
	Vector3 m_Dir = new Vector3 ();
	Vector3 m_CurPos = new Vector3 ();
	float m_LifeTime = 0.0f;
	float m_OriFirePower = 0.0f;
	float m_FirePower = 0.0f;
	float m_Gravity = 1.0f;
	
	public bool isEnable()
	{
		return m_Enable;
	}

	public void SetEnable( bool _Enable )
	{
		m_Enable = _Enable;
	}

	public void SetDir( Vector3 _Dir , float _OriFirePower )
	{
		m_OriFirePower = _OriFirePower;
		m_Dir = _Dir.normalized;
		transform.up = m_Dir;

		// Starts 42 local units out along the aim direction, and boost, gravity and lifetime are
		// reset so a reused arrow flies fresh.
		transform.localPosition = m_Dir * 42.0f;
		m_CurPos = transform.localPosition;
		gameObject.SetActive (true);

		m_FirePower = 100.0f;
		m_Gravity = 0.0f;
		m_LifeTime = 0.0f;
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	void Disable()
	{
		SetEnable (false);
		gameObject.SetActive (false);
		m_CurPos = new Vector3 ( 0 , 0 , 0 );
	}

	// Update is called once per frame
	void Update ()
	{
		if( m_Enable == false ) return;

		Vector3 FallingDir = new Vector3 ( 0.0f , -1.0f , 0.0f );;


		m_Gravity += 200.0f * Time.deltaTime;
		m_FirePower -= 100.0f * Time.deltaTime;
		if( m_FirePower < 0 ) m_FirePower = 0;

		print ( m_FirePower );
		// Speed along the aim is launch power plus a boost decaying 100 per second; with power 400
		// it starts at 500 and is 400 after one second, when the downward speed has reached 200.
		m_CurPos += (m_Dir * (  m_OriFirePower + m_FirePower ) + FallingDir * m_Gravity ) * Time.deltaTime;;	
		Vector3 DropDir = m_CurPos - transform.localPosition;
		transform.up = DropDir;
		transform.localPosition = m_CurPos;
		m_LifeTime += Time.deltaTime;
		if (m_LifeTime > 3.0f) {
			Disable();
			return;
		}

		for(int i = 0; i < Main.m_Stage.m_InMapObjects.Count ; i++ )
		{
			if( Main.m_Stage.m_InMapObjects[i].isDie() )
				continue;

			if( Main.m_Stage.m_InMapObjects[i].m_ObjectType == OBJECTTYPE.ENEMY)
			{
				// Compares world positions with the enemy's animation object, so the 0.06 hit
				// radius is in world units; only the first living enemy inside it takes the 100
				// damage.
				float Dis = (transform.position - Main.m_Stage.m_InMapObjects[i].m_AnimationMangerObj.transform.position ).magnitude;
				if( Dis < 0.06f )
				{
					Main.m_Stage.m_InMapObjects[i].AddDamage(100.0f);
					Main.m_Stage.m_InMapObjects[i].HitDir( m_CurPos.normalized * 10.0f );
					Disable();
					return;
				}
			}
		}
	}

}
