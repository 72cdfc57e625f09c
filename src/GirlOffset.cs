using UnityEngine;

/// <summary>
/// Only holds an Animator reference. Start and Update do nothing.
/// </summary>
public class GirlOffset : MonoBehaviour {
	public Animator m_Animator;


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
