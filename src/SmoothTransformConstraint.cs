using UnityEngine;

/// <summary>
/// Follows the target's position, closing part of the gap each frame, so a push (InMapObject.HitDir)
/// eases back.
/// </summary>
public class SmoothTransformConstraint : MonoBehaviour
{
	public Transform target;
	private float m_FollowSpeed = 10.0f;

	void LateUpdate()
	{
		if (target == null)
			return;
		transform.position = Vector3.Lerp(transform.position, target.position, Mathf.Clamp01(m_FollowSpeed * Time.deltaTime));
	}
}
