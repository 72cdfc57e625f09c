/*
 * Plays sounds named in the sound data table. Rows flagged as BGM go to one looping AudioSource
 * created in Start, and other rows play once through NGUITools; both are gated by the option
 * window unless IgnoreOption is set.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{ 	
	public AudioClip[] m_AudioSource;
	public AudioSource m_BGMAudioAource;

	private string m_LastPlayBGMFileName = string.Empty;

	void Start()
	{
		m_BGMAudioAource = gameObject.AddComponent<AudioSource>();
	}

	AudioClip FindSoundClip(string _SFXFileName)
	{
		for(int i = 0; i < m_AudioSource.Length; i++)
		{
			if(m_AudioSource[i] != null && m_AudioSource[i].name == _SFXFileName)
			{
				return m_AudioSource[i];
			}
		}
		return null;

	}

	public void ActiveBGM(bool _isActive)
	{
		if (!_isActive)
		{
			m_BGMAudioAource.Stop();
			// Clearing the name lets a later PlaySound of the same track start it again.
			m_LastPlayBGMFileName = string.Empty;
		}
		else
		{
			m_BGMAudioAource.Play();
		}
	}

	public void PlaySound(string _SFXFileName, bool IgnoreOption = false, float _fPitch = 1.0f)
	{
		SoundDataTable _SDT = Main.m_GameTableManager.Find_SDT_Table(_SFXFileName); 
		if(_SDT == null)
		{
			return;
		}

		if(_SDT.m_isBGM == 1)
		{
			m_BGMAudioAource.clip = FindSoundClip(_SFXFileName);
			m_BGMAudioAource.loop = true;
			m_BGMAudioAource.volume = _SDT.m_fDefaultVolume;
			// && binds before ||, so the track starts when music is enabled and differs from the
			// last one, or whenever IgnoreOption is set; the name is stored even when nothing
			// starts.
			if(Main.m_OptionWindow.GetBGMSoundEnable() && m_LastPlayBGMFileName != _SFXFileName || IgnoreOption)
			{
				m_BGMAudioAource.Play();
			}
			m_LastPlayBGMFileName = _SFXFileName;
		}
		else
		{
			if (! Main.m_OptionWindow.GetFxSoundEnable() && ! IgnoreOption)
			{
				return;
			}

			NGUITools.PlaySound(FindSoundClip(_SFXFileName), _SDT.m_fDefaultVolume, _fPitch);
		}
	}

	void Update()
	{

	}
}
