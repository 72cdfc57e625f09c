/*
 * Holds a vertical move value and a floor height, with empty Start and LateUpdate.
 */
using UnityEngine;

public class TowerDragger : MonoBehaviour
{
	private float m_YMoveValue = 0.0f;
	private float m_fFloorHeight = 10.0f;
	
	void Start() {
	
	}
	
	void LateUpdate () 
	{
	    
	}
}
