/// <summary>
/// WeaponTable.weapon_type: the three equip slots, then the upgrade stone.
/// </summary>
public enum ITEMTYPE
{
	SWORD = 0,
	SHIELD = 1,
	ACCESSORY = 2,
	STANE = 3
}
