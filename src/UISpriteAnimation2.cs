using UnityEngine;

/// <summary>
/// NGUI-style sprite animation of the UISprite on this object: frames are named namePrefix plus a
/// two-digit number from 01 to m_FrameCount. A looping animation waits m_LoopDelay seconds between
/// loops (m_LeftLoopDelayime is the wait still to go); a one-shot animation hides its object when
/// it ends, and starts over when the object is shown again.
/// </summary>
public class UISpriteAnimation2 : MonoBehaviour
{
	public string namePrefix = string.Empty;
	public int framesPerSecond = 30;
	public int m_FrameCount = 8;
	public bool loop = true;
	public float m_LoopDelay = 0.0f;
	public float m_LeftLoopDelayime = 0.0f;

	private UISprite m_Sprite;
	private float m_Delta = 0.0f;
	private int m_Index = 0;

	void OnEnable()
	{
		Reset();
	}

	/// <summary>
	/// Starts over from the first frame.
	/// </summary>
	public void Reset()
	{
		m_Index = 0;
		m_Delta = 0.0f;
		SetFrame();
	}

	void SetFrame()
	{
		if (m_Sprite == null)
			m_Sprite = GetComponent<UISprite>();
		if (m_Sprite != null)
			m_Sprite.spriteName = string.Format("{0}{1:00}", namePrefix, m_Index + 1);
	}

	void Update()
	{
		if (framesPerSecond <= 0 || m_FrameCount <= 0)
			return;

		if (m_LeftLoopDelayime > 0.0f)
		{
			m_LeftLoopDelayime -= Time.deltaTime;
			return;
		}

		m_Delta += Time.deltaTime;
		float fRate = 1.0f / framesPerSecond;
		while (m_Delta >= fRate)
		{
			m_Delta -= fRate;
			m_Index++;
			if (m_Index >= m_FrameCount)
			{
				m_Index = 0;
				if (!loop)
				{
					gameObject.SetActive(false);
					return;
				}
				m_LeftLoopDelayime = m_LoopDelay;
				SetFrame();
				return;
			}
			SetFrame();
		}
	}
}
