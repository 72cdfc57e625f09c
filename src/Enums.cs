/// <summary>
/// Shared enumerations and two event delegate types used across the game: room and lobby states,
/// object kinds, army, weapon and tower types, UI positions and transitions, quests, dialogs and
/// messages. Most enums number their members from 0 in declaration order; some set explicit values,
/// and OBJECTTYPE alone is a long-backed bit-flag set. Several enums describe the same things with
/// different numbering, so casting between them by value does not keep the meaning.
/// </summary>
public enum GameMode
{
	MOVES,
	TIME
}

public enum GameType {
	DEFAULT,
	KIDS
}

/// <summary>
/// Members take values 0 to 12 in declaration order, so inserting one mid-list shifts every later
/// value; PAUSE, for example, is 11.
/// </summary>
public enum GAMEROOMSTATE
{
    NONE,
    READY,
    PUZZLE,
    STARTQUEST,
    PLAYING,
    GAMEOVER, 
    STAGECLEAR,
    YABAWE,
    SHOWLEVELUP,
    SENDADDEXPPACKET,
    LOADNEXTSTAGE,
    PAUSE,
    EDITMODE,
}

/// <summary>
/// Long-backed bit flags, one bit per kind, so kinds combine with | and are tested with &amp;: TILE
/// | ENEMY is 2 | 8 = 10. BOSS breaks the pattern at 5, the bits of OTHER (1) and PLAYER (4), so a
/// bitwise test for either of those also matches BOSS.
/// </summary>
public enum OBJECTTYPE : long
{
	NONE = 0,				//0000000000000000000000000000000b
    OTHER = 1,				//0000000000000000000000000000001b
	TILE = 1 << 1,			//0000000000000000000000000000010b
    PLAYER = 1 << 2,        //0000000000000000000000000000100b
    ENEMY = 1 << 3,			//0000000000000000000000000001000b
    COIN = 1 << 4,			//0000000000000000000000000010000b
    SWORDTRACE = 1 << 5,	//0000000000000000000000000100000b
    ARROW = 1 << 6,			//0000000000000000000000001000000b
    FIREBALL = 1 << 7,		//0000000000000000000000010000000b
    BLUEBALL = 1 << 8,      //0000000000000000000000100000000b
    JEELY = 1 << 9,			//0000000000000000000001000000000b
    OVERLAPABLEOBJ = 1 << 10,   //0000000000000000000010000000000b
    NOOVERLAPABLEOBJ = 1 << 11,   //0000000000000000000100000000000b
    GOAL = 1 << 12,   //0000000000000000001000000000000b
    EDITTILE = 1 << 13,
    BOMB = 1 << 14,
    MAINDOOR = 1 << 15,

    VILLAGE = 1 << 16,
    DUNGEON = 1 << 17,
    PLAYERCASTLE = 1 << 18,
    ENEMYCASTLE = 1 << 19,
    TOUCHPAD = 1 << 20,
    HEALPOINT = 1 << 21,
    UPGRADEPOINT = 1 << 22,

    PLAYERTOWER = 1 << 23,
    ENEMYTOWER = 1 << 24,
    EMPTYTOWER = 1 << 25,

    MINE = 1 << 26,
    HEALBALL = 1 << 27,

    LASERTOWER = 1 << 28,
    HOSPITAL = 1 << 29,
    PRINCESS = 1 << 30,

	/// <summary>
	/// 1L keeps the shift in 64 bits; int 1 &lt;&lt; 31 is negative and would widen to a long with
	/// all upper 33 bits set.
	/// </summary>
	TERRAINPATCH =  1L << 31,

    /// <summary>
    /// Bit 32 fits only because the enum is long-backed; an int enum tops out at bit 31.
    /// </summary>
    SLOWPOINT = 1L << 32,
    // A unit number (the BST row of the boss that the in-game shop calls), not a flag.
    BOSS = 5
}

public enum CharTalkType {
	PUZZLE,
	INGAME,
	WIN,
	LOSE,
	PUZZLE_INIT
}

// 처리하는 이벤트 종류
public delegate void DataEventHandlerFunction(CEvent e);
/// <summary>
/// Parameterless counterpart of DataEventHandlerFunction, for events that carry no CEvent payload.
/// </summary>
public delegate void EventHandlerFunction();

/// <summary>
/// 시작 방향
/// </summary>
public enum DIRENUM { UP, DOWN, LEFT, RIGHT }

public enum LOBBYSTATE
{
    NONE,
    LOGIN,
    INTRO,
    LOBBY,
    STAGE,
    EDITMODE,
}

public enum PositionType
{
    TOP_ON_SCREEN,
    TOP_OFF_SCREEN,
    BOTTOM_ON_SCREEN,
    BOTTOM_OFF_SCREEN,
    LEFT_ON_SCREEN,
    LEFT_OFF_SCREEN,
    RIGHT_ON_SCREEN,
    RIGHT_OFF_SCREEN,
    CENTER_OF_SCREEN_X,
    CENTER_OF_SCREEN_Y,
    CURRENT_X,
    CURRENT_Y
}

public enum enum_InBring_Actions
{
    None, Up, Down
}

public enum enum_Actions
{
    DisableAlpha, Alpha, Left, Right, Top, Bottom, X, Y, XY, XYInverse, XYExplo, LeftToRightCenterSlow, RightToLeftCenterSlow
}

public enum OBJECTSTATE
{
    GOIMMEDIATE,
    DELETE,
    EXPLOSION,
    IDLE,
    SEARCH_TARGET,
    SEARCH_TARGET_AND_FOLLOW_OR_ATTACK,
    ATTACK_MOVE,
    PLAYER_RESPAWN,
    ENEMY_RESPAWN,
    GOWALK,
    HOVER,
	DIE,
	PAUSE,
	DISAPPEAR,
	STAGECLEAR,
	DOOROPEN,
	FIGHTING
}

/// <summary>
/// Same four directions as DIRENUM in a different order, so casting between them by value changes
/// the direction: UP is 0 in DIRENUM but 2 here.
/// </summary>
public enum GODIRECTION
{
    LEFT,
    RIGHT,
    UP,
    DOWN
}


public enum DEBUGMESSAGETYPE
{
    NORMAL,
    SYSTEM,
    INITIALIZE,
    STAGESETTING
}

public enum GameMessageType
{
    NorMessage,
    ExitGame,
    BuyJewel,
    Notice,
    ITEM_MERGE_WARNING,
    YABAWE,
    MYUNIT,
    ITEM_SELL,
    ChallengeMode,
    ResetStat,
    ExchangeCoupon,
    ExitApp,
    ShowAd,
    UpdateApp
}

/// <summary>
/// Values run 0 to 7 in declaration order; reordering or inserting members changes each later
/// value.
/// </summary>
public enum StatTypeIndex
{
	KnightUpgrade,
	ArcherUpgrade,
	MagicianUpgrade,
	BombermanUpgrade,
	Gold,
	NormalArmyCnt,
	MyHeroCoolTimeDown,
    MyBaseIncreaseHP
}

public enum INGAMEITEMTYPE
{
	FOURCARD,
	SEVENCARD,
	DRAGON,
    ALLHEAL,
    ALLKILL
}

public enum WEAPONTYPE
{
    NONE,
    ARROW,
    FIREBALL,
    BLUEBALL,
    SWORDTRACE,
    HEALBALL,
    ATTACK_LASER,
    SLOW_LASER,
    TRANSFORM_LASER,
    INCREASE_DAMAGE_LASER,
    BOSSINVISIBLEATTACK
}

public enum TowerState
{
    IDLE,
    GROUND,
    CURFLOOR,
    UNLOCKEVENT,
    MOVEFLOOR,
}

/// <summary>
/// KNIGHT, ARCHER and MAGICIAN hold 0, 1 and 2 both here and in INVENARMYTYPE; the fourth member
/// differs (HEALER here, SWORD there).
/// </summary>
public enum ARMYTYPE
{
    KNIGHT,
    ARCHER,
    MAGICIAN,
    HEALER,
    EXPLORER
}

public enum GotchaType
{
    GOLD,
    JEWEL,
    JEWEL_RETRY
}

public enum ItemGotchaState
{
    NONE,
    PREVIEW,
    ROTATION,
    MOVECENTER,
    SHUFFLE,
    CLICKCHAST,
    OPENCHAST,
    OPENEND
}

public enum UIAxisX
{
	LEFT,
	RIGHT,
	CENTER,
	CURRENT
}
public enum UIAxisY
{
	TOP,
	BOTTOM,
	CENTER,
	CURRENT
}

public enum InGameSkillType
{
    NONE,
    ICE,
    FIREBALL,
    RETREAT,
    MYUNIT
}

public enum InGameSkillBtnState
{
    NONE,
    RESTORE,
    RESTORECOMPLETE,
    ENABLE
}

public enum StageClearCharLevelUpState
{
    IDLE,
    UPDATING
}

public enum TowerPopUpBtnType
{
    NONE,
    /// <summary>
    /// Tower choices start at 1 because NONE holds 0, one above the matching LASER_TOWER_TYPE
    /// member: ATTACK_LASER_TOWER is 1 here and 0 there.
    /// </summary>
    ATTACK_LASER_TOWER,
    SLOW_LASER_TOWER,
    TRANSFORM_LASER_TOWER,
    INCREASE_DAMAGE_LASER_TOWER,
    /// <summary>
    /// Action buttons jump to 11 to 14, leaving 5 to 10 unused, so tower choices and actions never
    /// share a value.
    /// </summary>
    UPGRADE = 11,
    SELL = 12,
    LOCK = 13,
    REMOVE = 14
}

public enum MISSIONTYPE
{
    DESTROY_BASE,
    COLLECT_MONEY,
    DESTORY_BASE_INTIME,
    DEFENCE_WAVE_CNT,
    DESTROY_BASE_INALLIESCNT,
    /// <summary>
    /// NONE is last, at 5, so a default MISSIONTYPE (0) is DESTROY_BASE, not NONE.
    /// </summary>
    NONE
}

public enum RESOURCETYPE
{
    JEWEL,
    WOOD,
    FOOD
}

public enum GOALTYPE
{
    NEAR, ARRIVE
}

public enum DropItemType
{
	GOLD,
	ITEM,
	WEAPON
}

public enum INVENARMYTYPE
{
	KNIGHT,
	ARCHER,
	MAGICIAN,
	SWORD,
	SHIELD,
	ACCESSORY,
    ALL
}

/// <summary>
/// Same three kinds as INVENARMYTYPE's SWORD, SHIELD and ACCESSORY, but numbered 0 to 2 instead of
/// 3 to 5, so converting by value needs an offset of 3.
/// </summary>
public enum EquipSlotType
{
	SWORD,
	SHIELD,
	ACCESSORY
}

public enum WeaponInvenSlotType
{
	Inven,
	WeaponUpgrade,
	Stat
}

public enum TalkType {
	Intro,
	StageIntro,
	StageEnd,
	Tutorial
}

/// <summary>
/// Only TODAY is explicit; WEEK and ALL_TIME follow as 1 and 2.
/// </summary>
public enum GCBoardTimeSpan
{
	TODAY = 0,
	WEEK,
	ALL_TIME
}
public enum GCCollectionType
{
	FRIENDS = 0,
	GLOBAL
}

public enum IOSDialogResult
{
	YES,    // Rated
	NO,    // "No, Thanks"
	RATED,    // As it is renamed to Yes, so no better to remove Rated, yet keep for now
	REMIND,    // Ask Later
	DECLINED    // No click listener associated 
}

public enum EditOBjListTabSort {
    Wall,
    Tile,
    NoOver,
    Over,
    Enemy,
    ETC,
    PLAYER
}

/// <summary>
/// Explicit values do not follow declaration order: ExitGame, declared second, is 200, while
/// CreateMap to BuyGold run 101 to 103.
/// </summary>
public enum EditMessageType {
    NorMessage = 0,
    ExitGame = 200,
    CreateMap = 101,
    DeleteMap = 102,
    BuyGold = 103
}

public enum ObstacleType {
    DynamicObstacle,
    StaticObstacle,
    BothObstacle
}

public enum GotchaOpenType {
    StageClear,
    Yabawe,
    StageOfLevelUp
}

/// <summary>
/// Values start at 30, so a default NPCTYPE (0) matches no named member.
/// </summary>
public enum NPCTYPE {
    SHOP = 30,
    BLACKSMITH = 31,
    YABAWE = 32
}

public enum UITransitions {
    NONE,
    RIGHT,
    RIGHT_TOP,
    RIGHT_CENTER,
    RIGHT_BOTTOM,
    LEFT,
    LEFT_TOP,
    LEFT_CENTER,
    LEFT_BOTTOM,
    TOP,
    CENTER_TOP,
    BOTTOM,
    CENTER_BOTTOM
}

public enum QuestType {
	SCENARIO,        // 시나리오 퀘스트
	STAGECLEAR,      // 스테이지 클리어 퀘스트
	ARMYTYPE,
	GETITEM,
	CALLBOSS,
	SETEQUIP,
	YABAWE,
	BUY_CHICKEN_COUPON,
	Kill_Boss,
	SetEquipGrade,
	WEAPON_UPGRADE,
	ExchangeCoupon,
	UpgradeStat,
	Get_StageClearCoupon,
}

public enum LASERSTATE
{
    IDLE,
    TURNON,
    ATTACK,
    TURNOFF
}

public enum LASER_TOWER_TYPE
{
    ATTACK_LASER_TOWER,
    SLOW_LASER_TOWER,
    TRANSFORM_LASER_TOWER,
    INCREASE_DAMAGE_LASER_TOWER
}

public enum ExportGameType {
    TIME,
    CARDCNT,
    COST
}
