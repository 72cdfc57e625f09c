/// <summary>
/// Tabs of the stat window; UNIT is the first unit tab.
/// </summary>
public enum ShopTapButton
{
	UNIT = 0
}
