// Stand-in for NGUI's UIInput: keeps the typed text (value, and the NGUI 2.x name text).
public class UIInput : UIWidgetContainer
{
	public string value = string.Empty;

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
