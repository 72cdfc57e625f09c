/*
 * Holds an Animator reference set in the Inspector; it has no behavior.
 */
using UnityEngine;

public class AnimatorLink : MonoBehaviour
{
	public Animator m_AnimatorLink;

	void Start()
	{
	}

	void Update()
	{

	}
}
