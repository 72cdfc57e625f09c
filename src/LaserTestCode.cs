/*
 * Drives a beam that stretches from this object toward a target transform, run as a per-frame
 * state machine through IDLE, TURNON, ATTACK and TURNOFF. SetLaserType picks which of four beam
 * children is shown, and SetLaserTargetTransform supplies the target. Update grows, holds or
 * retracts the beam by writing its length into the chosen child's z scale.
 */
using UnityEngine;

public class LaserTestCode : MonoBehaviour {

	public Transform[] m_LaserList;
	public Transform m_LaserTargetTransform;
	public Transform m_LaserTransform;
	Transform m_OldLaserTargetTransform;
	float m_fCurLaserLength;
	bool m_LaserFollowTarget;
	bool m_LaserTurnOff;

	public LASERSTATE m_LaserState;
	public InMapObject m_ParentInMapObj;

	// Use this for initialization
	void Start () {
		
	}


	public LASERSTATE GetLaserState(){
		return m_LaserState;
	}

	public void SetLaserType(WEAPONTYPE _LaserType){

		// Hides every beam child first so only the chosen one stays visible. m_LaserList needs at
		// least four entries, mapped in order to the attack, slow, transform and increase-damage
		// types.
		for(int i = 0;i<m_LaserList.Length;i++){
			m_LaserList[i].gameObject.SetActive(false);
		}
		if(_LaserType == WEAPONTYPE.ATTACK_LASER)
		{
			m_LaserTransform = m_LaserList[0];
		}

		if(_LaserType == WEAPONTYPE.SLOW_LASER)
		{
			m_LaserTransform = m_LaserList[1];
		}
		
		if(_LaserType == WEAPONTYPE.TRANSFORM_LASER)
		{
			m_LaserTransform = m_LaserList[2];
		}

		if(_LaserType == WEAPONTYPE.INCREASE_DAMAGE_LASER)
		{
			m_LaserTransform = m_LaserList[3];
		}

		m_LaserTransform.gameObject.SetActive(true);

		gameObject.SetActive(true);
	}

	public void SetLaserTargetTransform(Transform _TargetTransform){
		m_LaserTargetTransform = _TargetTransform;
	}

	// Update is called once per frame
	void Update ()
	{
		if(m_LaserTransform == null)
			return;

		Vector3 Dir;
		float Length=0;
		switch(m_LaserState){
		case LASERSTATE.IDLE:

			// 타켓 지정시 레이저 온
			if(m_LaserTargetTransform != null){
				m_LaserState = LASERSTATE.TURNON;
			}
			break;
		case LASERSTATE.TURNON:

			if(m_LaserTargetTransform == null){
				m_LaserState = LASERSTATE.TURNOFF;
			}else if(m_OldLaserTargetTransform!=m_LaserTargetTransform){
				m_OldLaserTargetTransform = m_LaserTargetTransform;
				m_LaserState = LASERSTATE.TURNOFF;
			}else{
				Dir = m_LaserTargetTransform.position - transform.position;
				// Beam length is the distance times 63, and each frame the current length closes
				// 98 percent of the gap. Growing from 0 toward 126, it reads 123.48 and then about
				// 125.95; the gap is now under 1, so the state becomes ATTACK.
				Length = Dir.magnitude*63;
				
				m_fCurLaserLength = Mathf.Lerp(m_fCurLaserLength,Length,0.98f);
				if(Length - m_fCurLaserLength<1){
					m_LaserState = LASERSTATE.ATTACK;
				}
				
				gameObject.transform.LookAt(m_LaserTargetTransform);
			}
			break;
		case LASERSTATE.ATTACK:

			if(m_LaserTargetTransform == null){
				m_LaserState = LASERSTATE.TURNOFF;
			}else if(m_OldLaserTargetTransform!=m_LaserTargetTransform){
				m_OldLaserTargetTransform = m_LaserTargetTransform;
				m_LaserState = LASERSTATE.TURNOFF;
			}else{
				Dir = m_LaserTargetTransform.position - transform.position;
				Length = Dir.magnitude*63;
				
				m_fCurLaserLength = Mathf.Lerp(m_fCurLaserLength,Length,0.98f);
				gameObject.transform.LookAt(m_LaserTargetTransform);
			}
			break;
		case LASERSTATE.TURNOFF:

			// Retracts at the same 98 percent rate and returns to IDLE once the length is under
			// 0.1. If a target is still set, the beam then turns on again.
			m_fCurLaserLength = Mathf.Lerp(m_fCurLaserLength,0,0.98f);
			if(m_fCurLaserLength<0.1f){
				m_LaserState = LASERSTATE.IDLE;
			}
			break;
		}

		Vector3 vScale = m_LaserTransform.localScale;
		vScale.z = m_fCurLaserLength;
		// Width is fixed at 20 every frame, while z carries the animated length.
		vScale.x = 20f;

		m_LaserTransform.localScale = vScale;
	}



}
