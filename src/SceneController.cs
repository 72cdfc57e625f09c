/*
 * Holds the last awakened instance in Instance and loads scenes by name.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
	public static SceneController Instance { get; private set; }

	void Awake()
	{
		// A later Awake replaces the earlier instance here.
		Instance = this;
	}

	public void LoadLevel(string _LevelName)
	{
		Application.LoadLevel(_LevelName);
	}
}
