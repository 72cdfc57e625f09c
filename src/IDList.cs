/// <summary>
/// NGUI_ID numbers of the lobby tower window and the weapon-get window (7000-7099).
/// </summary>
public static class IDList
{
	/// <summary>
	/// Tower ids run from 7000 to 7017 without gaps, and every value must stay unique across all
	/// NGUI_ID numbers.
	/// </summary>
	public const int TOWER_PANEL = 7000;
	public const int TOWER_SLOTROOT = 7001;
	public const int TOWER_SHOP_BTN = 7002;
	public const int TOWER_SCORE_BTN = 7003;
	public const int TOWER_MYUNIT_BTN = 7004;
	public const int TOWER_OPTION_BTN = 7005;
	public const int TOWER_COLLECTION_BTN = 7006;
	public const int TOWER_EDIT_BTN = 7007;
	public const int MOVE_CURFLOOR_BTN = 7008;
	public const int TOWER_QUEST_BTN = 7009;
	public const int TOWER_UPGRADE_BTN = 7010;
	public const int TOWER_EXCHANGE_COUPON_BTN = 7011;
	public const int TOWER_FIRST_FINGER = 7012;
	public const int TOWER_QUEST_FOCUS = 7013;
	public const int TOWER_COUPON_FOCUS = 7014;
	public const int TOWER_BIT_EFFECT_ROOT = 7015;
	public const int TOWER_MYTEXTURE = 7016;
	/// <summary>
	/// A new tower id must skip 7020-7022, which the three birds take.
	/// </summary>
	public const int TOWER_CHALLENGE_BTN = 7017;
	// Three birds: 7020, 7021, 7022.
	public const int TOWER_BIRDS = 7020;

	/// <summary>
	/// The weapon-get window has its own block from 7050, so both blocks stay inside 7000-7099.
	/// </summary>
	public const int WEAPONGET_PANEL = 7050;
	public const int WEAPONGET_GETWEAPON_WEAPONICON = 7051;
	public const int WEAPONGET_GETWEAPON_NAME = 7052;
}
