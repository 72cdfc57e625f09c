/*
 * Holds an array of level labels set in the Inspector; it has no behavior.
 */
using UnityEngine;
public class Level3Slot : MonoBehaviour
{
	public UILabel[] m_LevelText;

	void Start()
	{
	}

	void Update()
	{
	}
}
