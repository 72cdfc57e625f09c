using UnityEngine;

/// <summary>
/// Empty component, whose Start and OnDestroy do nothing.
/// </summary>
public class LoadingScene : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

	}

    void OnDestroy()
    {
    }
}
