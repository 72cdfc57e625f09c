// Stand-in for NGUI's UIProgressBar: keeps a value between 0 and 1.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}
}
