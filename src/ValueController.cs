/*
 * Shows a numeric value on a label and eases the displayed number toward the stored one each
 * frame. A sound plays on gains, and on losses made through AddValue. The value is stored as a
 * long, and the display uses a float.
 */
using UnityEngine;

public class ValueController : MonoBehaviour 
{
	UILabel m_ValueLabel;
	public long m_iValue;
	float m_fCurValue;
	bool m_ShowPlus = false;
	/// <summary>
	/// Starting at -1 makes the first Update write the label.
	/// </summary>
	float m_fLastValue = -1f;

	public void InitGUI(int _iGUI_ID, bool _ShowPlus = false)
	{
		m_ValueLabel = NGUI_IDManager.FindInID<UILabel>(_iGUI_ID);
		m_ShowPlus = _ShowPlus;
	}

	void Update()
	{
		// Each frame closes 10% of the gap: from 0 toward 100 the display goes to 10, then 19,
		// then 27.1.
		m_fCurValue = Mathf.Lerp(m_fCurValue, m_iValue, 0.1f);
		if(m_fCurValue != m_fLastValue)
		{
			m_fLastValue = m_fCurValue;

			if(m_ShowPlus == false)
			{
				// Within 0.01 of the target, the exact stored value is shown instead of the float.
				if(Mathf.Abs(m_iValue - m_fCurValue) < 0.01f)
				{
					m_ValueLabel.text = string.Format("{0:N0}", m_iValue);
				}
				else
				{
					m_ValueLabel.text = string.Format("{0:N0}", m_fLastValue);
				}
			}
			else
			{
				if(m_fCurValue > 0)
				{
					if(Mathf.Abs(m_iValue - m_fCurValue) < 0.01f)
					{
						m_ValueLabel.text = string.Format("+{0:N0}", m_iValue);
					}
					else
					{
						m_ValueLabel.text = string.Format("+{0:N0}", m_fLastValue);
					}
				}
				else
				{
					if(Mathf.Abs(m_iValue - m_fCurValue) < 0.01f)
					{
						m_ValueLabel.text = string.Format("{0:N0}", m_iValue);

					}
					else
					{
						m_ValueLabel.text = string.Format("{0:N0}", m_fLastValue);
					}
				}
			}
		}
	}

	public bool isEnoughValue(int _Value)
	{
		if(m_iValue >= _Value)
		{
			return true;
		}
		return false;
	}

	public Vector3 GetValueUIPos()
	{
		return m_ValueLabel.transform.position;
	}

	public long GetValue()
	{
		return m_iValue;
	}

	public void ResetValue()
	{
		m_iValue = 0;
	}

	public void SetValue(long _Value)
	{
		//획득할 때만 Sound를 냄.
		if (m_iValue < _Value && m_iValue != 0)
		{
			Main.m_SFXManager.PlaySound("GetCoin2");
		}
		m_iValue = _Value;
	}

	public void AddValue(long _addValue)
	{
		if (_addValue > 0)
		{
			Main.m_SFXManager.PlaySound("GetCoin2"); 
		}

		// A zero amount plays no sound.
		if (_addValue < 0)
		{
			Main.m_SFXManager.PlaySound("money_out");
		}

		m_iValue += _addValue;
	}
}
