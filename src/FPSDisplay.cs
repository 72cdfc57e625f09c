using UnityEngine;

/// <summary>
/// Shows the frame count once about a second has passed.
/// </summary>
public class FPSDisplay : MonoBehaviour 
{
	private float lastShowTime;
	public int fps;
	public UILabel FpsLabel;

	// Use this for initialization
	void Start () 
	{
		lastShowTime = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		fps++;
		
		if (Time.time - lastShowTime > 1)
		{
			lastShowTime = Time.time;  
			// The count is multiplied by timeScale, so the shown value reads 0 while the game is
			// paused (timeScale 0).
			float shownFps = (float)fps * Time.timeScale;
			FpsLabel.text = "" + shownFps;
			fps = 0;
		}
	}
}
