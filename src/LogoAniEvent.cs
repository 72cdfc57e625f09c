using UnityEngine;

public class LogoAniEvent : MonoBehaviour {
	// Use this for initialization
	void Start () {

    }
	
    /// <summary>
    /// The scene is loaded by name, so it must be in the build settings.
    /// </summary>
    public void EndLogoAniEvent() {

        Application.LoadLevel("jellypong"); // intro로 넘어감. 
    }
	// Update is called once per frame
	void Update () {
	
	}
}
