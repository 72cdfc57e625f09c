/*
 * Drags the tower view vertically with one finger and, when the drag ends, snaps it to the nearest
 * floor and tells TowerManager which floor is current. Dragging happens only while
 * Main.m_TowerWindowManager is in VIEW state with m_TowerDragAble set. The first drag frame clears
 * m_TowerDragAbleMustOnceActive, which lets the release branch snap and then turn dragging off.
 */
using UnityEngine;

public class MapDragAndScaleManager : MonoBehaviour
{
	public Transform m_ScaleCenter;
	public Transform m_MoveCenter;

	float m_fCurScale = 3.0f;
	float m_PrevFingerDistance;
	
	bool m_FirstTouchMove = true;
	bool m_FirstTouchScale = true;
	
	Vector2 m_OldTouchPos;
	
   	Vector3 m_vMoveLerpA;
    Vector3 m_vMoveLerpB;
	
	Vector3 m_vMoveOffset;
	
	float m_OtherActionDelay = 0.1f;
	
	bool m_FocusingTargetUpate;
	
	
	public Transform m_trTestFlagPoint;
	
	// Use this for initialization
	void Start ()
	{
		// Reads the scale from the object's actual transform instead of the field initializer.
		m_fCurScale = this.gameObject.transform.localScale.x;
	}
	
	public void SetFocusTarget(){
		m_FocusingTargetUpate = true;
	}
	
	Vector3 m_TargetPos;
	// Update is called once per frame
	void LateUpdate () {
		if( Input.touchCount == 1 && (TowerManager.TOWER_STATE)Main.m_TowerWindowManager.m_TowerState==TowerManager.TOWER_STATE.VIEW && Main.m_TowerWindowManager.m_TowerDragAble ) {
			
			Main.m_TowerWindowManager.m_TowerDragAbleMustOnceActive = false;
			print("move----" + Main.m_TowerWindowManager.m_TowerDragAble + " " + Main.m_TowerWindowManager.m_TowerDragAbleMustOnceActive );

			Touch _Touch = Input.GetTouch(0);
			Vector3 _TouchPos = UnityEngine.Camera.main.ScreenToWorldPoint(_Touch.position);
				
			// The first frame of a drag records the gap between the move center and the finger, so
			// the view keeps that gap instead of jumping under the finger.
			if( m_FirstTouchMove ){
				m_FirstTouchMove = false;
				m_vMoveOffset = m_MoveCenter.position - _TouchPos;
			}
			m_TargetPos = m_vMoveOffset + _TouchPos;
			// Pins x at 0 so that only vertical dragging takes effect.
			m_TargetPos.x = 0.0f;
			// Lerping halfway each frame makes the view ease after the finger instead of snapping
			// to it.
			m_MoveCenter.position = Vector3.Lerp(m_MoveCenter.position, m_TargetPos, 0.5f);
		}else
		{
			// Runs once after a drag: the drag branch cleared the must-once flag and this branch
			// clears m_TowerDragAble, so it cannot run again until both are set back.
			if( !Main.m_TowerWindowManager.m_TowerDragAbleMustOnceActive && Main.m_TowerWindowManager.m_TowerDragAble)
			{
				Main.m_TowerWindowManager.m_TowerDragAble = false;
				if((TowerManager.TOWER_STATE)Main.m_TowerWindowManager.m_TowerState==TowerManager.TOWER_STATE.VIEW)
				{
					Vector3 _TargetPos = m_MoveCenter.localPosition;
					// Floors are 186 apart going down, floor 1 at 0 as TowerManager.UpFloor places
					// them. Rounding snaps to the nearest floor: -300 gives -372, which is floor 3.
					_TargetPos.y = Mathf.Round(_TargetPos.y / 186.0f)*186.0f;
					Main.m_TowerManager.m_CurFloor = 1 - (int)(_TargetPos.y / 186.0f);
					Main.m_TowerManager.SetTargetFloor(Main.m_TowerManager.m_CurFloor);
					// With t of 1, the lerp lands exactly on the snapped position.
					m_MoveCenter.localPosition = Vector3.Lerp(m_MoveCenter.localPosition, _TargetPos, 1.0f);
				}
			}
			
			// Reset so that the next drag records a fresh offset.
			m_FirstTouchMove = true;
		}
		
		
	}
}
