/// <summary>
/// Sound file names that SFXManager looks up in the SDT table.
/// </summary>
public static class SFX_TYPE
{
	public const string MENU_OPEN = "menu_open";
}
