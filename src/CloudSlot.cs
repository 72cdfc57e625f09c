/*
 * Moves one cloud vertically by the tower's movement scaled by its depth, and wraps it so that
 * above 1200 jumps to -200 and below -200 jumps to 1200.
 */
using UnityEngine;

public class CloudSlot : MonoBehaviour
{
    public float    m_fCloudDepth;

    public void AddFloorMovement(float _fFloorMovement)
    {
        Vector3 vSlotPos = transform.localPosition;
        vSlotPos.y += _fFloorMovement * m_fCloudDepth;

        if (vSlotPos.y > 1200.0f)
        {
            vSlotPos.y = -200.0f;
        }

        if (vSlotPos.y < -200.0f)
        {
            vSlotPos.y = 1200.0f;
        }

        transform.localPosition = vSlotPos;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
