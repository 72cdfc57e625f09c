/*
 * Runs a unit's ranged attack for the InMapObject given to Init, which must be called first.
 * FireArrow shoots only once the unit's attack time has passed since the last shot, playing the
 * attack animation toward the target and spawning a weapon object from the instance manager aimed
 * at it; between shots it shows a walk pose or, for bosses, a repeated attack pose.
 * isTargetDieOrNullOrInAttackRange tells the caller whether the current target is still usable,
 * dropping it when not.
 */
using UnityEngine;

// 유닛이 화살을 쏠때 발사하는 시스템... 너무 비대해지는 InMapObj 때문에 분리시킴
public class FireSystem
{
	public float m_LastFireTime;
	public int m_FireCnt = 0;
	public InMapObject m_ParentInMapObj = null;

	public void Init ( InMapObject _ParentInMapObj )
	{
		m_ParentInMapObj = _ParentInMapObj;
		// Starting the clock here delays the first shot by a full attack time: with an attack time
		// of 1.0 set at time 0, the first shot fires on the first frame after time 1.0.
		m_LastFireTime = Time.time;
	}

	/// <summary>
	/// Weapon types without a case return an empty string.
	/// </summary>
	string GetWeaponName()
	{
		string name = string.Empty;
		switch (m_ParentInMapObj.m_WeaponType) {
		case WEAPONTYPE.ARROW: name = "arrow"; break;
		case WEAPONTYPE.FIREBALL: name = "fireball"; break;
		case WEAPONTYPE.BLUEBALL: name = "blueball"; break;
		case WEAPONTYPE.HEALBALL: name = "healball"; break;
		case WEAPONTYPE.SWORDTRACE: name = "swordtrace"; break;
		case WEAPONTYPE.BOSSINVISIBLEATTACK: name = "bossinvisible"; break;
		}

		return name;
	}

	public void FireArrow()
	{		       
        // m_TargetObj is read without a null check in both branches, so a target must be set
        // before calling this.
        if( Time.time - m_LastFireTime > m_ParentInMapObj.m_CharStatInfo.m_fAttackTime )
        {
            m_LastFireTime = Time.time;
            
            // Facing comes from the grid positions of shooter and target; a direction outside the
            // four cases leaves the animation unchanged.
            DIRENUM eDIR = m_ParentInMapObj.GetDirEnum( m_ParentInMapObj.m_CurMapPosition , m_ParentInMapObj.m_TargetObj.m_CurMapPosition );				
            switch( eDIR )
            {
                case DIRENUM.UP: { m_ParentInMapObj.SetAnimation ( "attack_up" ); }break;
                case DIRENUM.DOWN: { m_ParentInMapObj.SetAnimation ( "attack_down" ); } break;
                case DIRENUM.LEFT: { m_ParentInMapObj.SetAnimation ( "attack_left" ); } break;
                case DIRENUM.RIGHT: { m_ParentInMapObj.SetAnimation ( "attack_right" ); } break;
            }				
            #region ARROWOBJ
            // The object is reparented under the game room root and its scale reset, then flagged
            // and initialized as a weapon before SetArrow links it to target and shooter.
            GameObject weaponObj = Main.m_InstanceManager.GetEmptyInMapObj ().gameObject;
            weaponObj.transform.parent = Main.m_Stage.m_GameRoomRoot;
            weaponObj.transform.localScale = Vector3.one;
            InMapObject CurInMapObj = weaponObj.GetComponent< InMapObject >();
            if( CurInMapObj )
            {

                CurInMapObj.m_isWeapon = true;
                CurInMapObj.Init( true , GetWeaponName() , 0 , 0 , 0 , 1 );

                CurInMapObj.SetArrow( m_ParentInMapObj.m_TargetObj , m_ParentInMapObj );

                m_ParentInMapObj.PlayAttackSound();
            }
            #endregion
        }
        else
        {
            // Between shots an idle unit faces its target in a walk pose, while a boss whose
            // animation is still playing is set to the attack pose again.
            if ( !m_ParentInMapObj.isAnimationPlaying() )
            {
                DIRENUM eDIR = m_ParentInMapObj.GetDirEnum( m_ParentInMapObj.m_CurMapPosition , m_ParentInMapObj.m_TargetObj.m_CurMapPosition );				
                switch( eDIR )
                {
                    case DIRENUM.UP: { m_ParentInMapObj.SetAnimation ( "walk_up" ); }break;
                    case DIRENUM.DOWN: { m_ParentInMapObj.SetAnimation ( "walk_down" ); } break;
                    case DIRENUM.LEFT: { m_ParentInMapObj.SetAnimation ( "walk_left" ); } break;
                    case DIRENUM.RIGHT: { m_ParentInMapObj.SetAnimation ( "walk_right" ); } break;
                }		
            }
            else
            {
                if( m_ParentInMapObj.m_CharStatInfo.m_isBoss == true )
                {
                    // 공격 티가 나도록
                    DIRENUM eDIR = m_ParentInMapObj.GetDirEnum( m_ParentInMapObj.m_CurMapPosition , m_ParentInMapObj.m_TargetObj.m_CurMapPosition );				
                    switch( eDIR )
                    {
                        case DIRENUM.UP: { m_ParentInMapObj.SetAnimation ( "attack_up" ); }break;
                        case DIRENUM.DOWN: { m_ParentInMapObj.SetAnimation ( "attack_down" ); } break;
                        case DIRENUM.LEFT: { m_ParentInMapObj.SetAnimation ( "attack_left" ); } break;
                        case DIRENUM.RIGHT: { m_ParentInMapObj.SetAnimation ( "attack_right" ); } break;
                    }	
                }
            }			
            
        }
	}
	
	/// <summary>
	/// Returns true when the target is missing, dead or at or beyond attack range, clearing it in
	/// the last two cases, and false only for a living target in range; with a range of 1.5, a
	/// distance of exactly 1.5 clears it.
	/// </summary>
	public bool isTargetDieOrNullOrInAttackRange()
	{
		if( m_ParentInMapObj.m_TargetObj == null )
			return true;

		if( m_ParentInMapObj.m_TargetObj.isDie() )
		{
			m_ParentInMapObj.m_TargetObj = null;		
			return true;
		}

		if( m_ParentInMapObj.m_TargetObj != null )
		{
			// Local positions are compared, so shooter and target are measured in their parents'
			// space.
			float fDis = ( m_ParentInMapObj.transform.localPosition - m_ParentInMapObj.m_TargetObj.gameObject.transform.localPosition).magnitude;
			if( fDis >= m_ParentInMapObj.m_CharStatInfo.m_AttackRange )
			{
				m_ParentInMapObj.m_TargetObj = null;
				return true;
			}
		}
		return false;
	}

}
