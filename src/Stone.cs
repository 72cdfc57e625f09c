using UnityEngine;

public class Stone : MonoBehaviour
{

	private InMapObject m_Target = null;
	private InMapObject m_Master = null;

	private Vector3 m_Velocity = new Vector3();
	
	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// Eases toward the target's current position with about 0.1 s of lag; m_Velocity carries the
	/// damping state between calls and must not be reset in between.
	/// </summary>
	void Progress()
	{
		transform.position = Vector3.SmoothDamp(transform.position, m_Target.gameObject.transform.position, ref m_Velocity, 0.1f);
	}
	

	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
