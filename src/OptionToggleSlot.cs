using UnityEngine;

/// <summary>
/// An on/off option: a click flips it, and the sprite on the same object shows the state.
/// </summary>
public class OptionToggleSlot : MonoBehaviour
{
	public bool m_isEnable = true;

	public string m_OnSpriteName = "ui_option_on";
	public string m_OffSpriteName = "ui_option_off";

	void OnClick()
	{
		SetEnable(m_isEnable ? 0 : 1);
	}

	/// <summary>
	/// 1 turns the option on, any other value off.
	/// </summary>
	public void SetEnable(int _isEnable)
	{
		m_isEnable = (_isEnable == 1);

		UISprite pSprite = GetComponent<UISprite>();
		if (pSprite != null)
			pSprite.spriteName = m_isEnable ? m_OnSpriteName : m_OffSpriteName;
	}

	/// <summary>
	/// "1" or "0", the form SetEnable reads back.
	/// </summary>
	public string GetStateString()
	{
		return m_isEnable ? "1" : "0";
	}
}
