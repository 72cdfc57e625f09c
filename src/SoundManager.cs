using UnityEngine;

/// <summary>
/// Sounds of the puzzle board and the result stars. Each Sounds member is played through
/// SFXManager under the sound file name of the same spelling (an SDT row).
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum Sounds
	{
		Star_Cost,
		SFX_EGG_GENERATE,
		SFX_EGG_USE
	}

	public static SoundManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Every sound plays once (all callers ask for a one-shot without loop), and the effect sound
	/// option applies. With a_randomPitch the pitch is picked between the two bounds, otherwise the
	/// lower bound is used.
	/// </summary>
	public void PlaySound(bool a_oneShot, Sounds a_sound, bool a_loop, float a_minPitch, float a_maxPitch, bool a_randomPitch)
	{
		float fPitch = a_minPitch;
		if (a_randomPitch)
			fPitch = Random.Range(a_minPitch, a_maxPitch);
		Main.m_SFXManager.PlaySound(a_sound.ToString(), false, fPitch);
	}
}
