/*
 * Runs one placed map object (a character, projectile, tower, castle, tile, obstacle or pickup)
 * through its whole life. Enable clears state left from earlier use, then Init stores type, level
 * and tile and calls ImageSetUp to pick the object kind, target and behaviour flags and animation
 * clips, followed by SetCharStatInfo when a map file is loaded. Each FixedUpdate runs the
 * talk-balloon timers, the hit flash and depth sorting, then dispatches on m_ObjectState to one
 * Update_ handler; SetState resets the per-state loop flag and timer so each handler's entry block
 * runs once. Units move tile by tile: ATTACK_MOVE asks the grid for the next node, GOWALK slides
 * there and returns to IDLE, and IDLE picks the next state from the flags. Damage, healing and
 * experience come in through public calls, and DELETE plays death effects and rewards before the
 * stage removes the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Bit flags combined into m_SpecificType with | and tested with &amp;. Every nonzero member is a
/// distinct power of two, so flags can be set and cleared independently, and the order of
/// declaration does not matter because each value is explicit.
/// </summary>
public enum SPECIFICTYPE
{
	/// <summary>
	/// Enable resets m_SpecificType to this value, so an object starts with no behaviour until
	/// ImageSetUp adds flags.
	/// </summary>
	NONE = 0,
	AUTO_SEARCH_TARGET = 2,
	AUTO_ATTACK = 1,
	MOVE = 32,
	MANUAL_INPUT = 8,
	PLAYER_RESPAWN = 16,
	GRID = 4,
	RIGID = 64,
	/// <summary>
	/// Tested in Update_FIGHTING: an object with this flag keeps firing at its target only until
	/// the target's HP is full, and then drops it and goes idle.
	/// </summary>
	HEAL = 128,
	ENEMY_RESPAWN = 256
}

/// <summary>
/// Component for one map object. The stage keeps these in m_InMapObjects, and the tile checks below
/// scan that list to find objects on or near a tile.
/// </summary>
public class InMapObject : MonoBehaviour
{
	/// <summary>
	/// Counts calls to SetTalk.
	/// </summary>
	[HideInInspector]
	public int m_TalkUse;
	/// <summary>
	/// Set by Enable and cleared by Disable.
	/// </summary>
	[HideInInspector]
	public bool m_Enable;

	/// <summary>
	/// Position in m_NextPosNodePosList of the node GetNextNode returned last. It is reset to 0
	/// when the goal changes and held at the last entry once the path runs out.
	/// </summary>
	int m_iNextPosNodeListIndicator;

	/// <summary>
	/// Goal of the cached path. Enable sets it to (-1,-1), which differs from any goal with
	/// non-negative coordinates, so the next GetNextNode call asks the grid for a new path.
	/// </summary>
	XY_INT_POSITION m_LastGoalPos;

	/// <summary>
	/// SetAnimation returns early when asked for this same name, so Enable sets it to "-1" to make
	/// sure the first "idle" request is applied.
	/// </summary>
	public string m_CurAnimationName;

	
	[HideInInspector]
	public int StackCharIndex = -1;
	/// <summary>
	/// Clip descriptors appended by AddAnimationInfo. SetAnimation finds them by name, and both
	/// Enable and SetCharAnimation clear the list before it is rebuilt.
	/// </summary>
	[HideInInspector]
	public List<AnimationInfo> m_AniList = new List<AnimationInfo>();
	/// <summary>
	/// Filled through a ref argument when GetNextNode asks the grid for a path, then read one entry
	/// per call while the goal stays the same.
	/// </summary>
	[HideInInspector]
	private List<XY_INT_POSITION> m_NextPosNodePosList = new List<XY_INT_POSITION>();
	[HideInInspector]
	public List<OrderStruct> m_OrderList = new List<OrderStruct>();
	/// <summary>
	/// Kind chosen by ImageSetUp from the type string; most branches in this class switch on it.
	/// </summary>
	[HideInInspector]
	public OBJECTTYPE m_ObjectType = OBJECTTYPE.OTHER;

	/// <summary>
	/// Set of OBJECTTYPE bits this object treats as targets, built with AddTargetFlag. Enable and
	/// Disable clear it to NONE.
	/// </summary>
	[HideInInspector]
	public OBJECTTYPE 	m_TargetList;
	/// <summary>
	/// Behaviour flags read by Update_IDLE, Update_SEARCH_TARGET and Update_FIGHTING to choose the
	/// next state.
	/// </summary>
	[HideInInspector]
	public SPECIFICTYPE 	m_SpecificType;
	/// <summary>
	/// Raw type string given to Init, such as "player" or "enemy". It is part of the key for the
	/// animator's sprite sets, and Update_ATTACK_MOVE compares it to drop projectile targets.
	/// </summary>
	[HideInInspector]
	public string		m_ObjectTypeString;
	/// <summary>
	/// Subtype index within m_ObjectTypeString. It selects table rows through Find_BST_Table and
	/// Find_OBJ_Table and picks the case in the ImageSetUp switches.
	/// </summary>
	[HideInInspector]
	public int			m_Type;
	[HideInInspector]
	public int			m_Level;
	[HideInInspector]
	public WEAPONTYPE	m_WeaponType;
	/// <summary>
	/// Built by Init with the spawn tile as its target position. OnClick uses that position as the
	/// tile to add or remove objects on in the editor.
	/// </summary>
	[HideInInspector]
	public OrderStruct	m_StartOrder;
	[HideInInspector]
	public int 			nCurAnimationNamePreFix = 0;
	[HideInInspector]
	public bool 			m_isWeapon;

	/// <summary>
	/// Main sprite. SetAnimation and FixedUpdate rewrite its z for depth sorting, and SetAnimation
	/// rotates it for boss facing.
	/// </summary>
	public tk2dSprite	m_Sprite;
	public tk2dSprite	m_TeamMark;
	public UISpriteAnimation 	m_UISpriteAnimation;	
	public Arrow		m_Arrow;
	private bool m_isArrow;
	public GameObject	m_AnimationMangerObj;
	/// <summary>
	/// Tile the object occupies. Outside Init and Enable it changes only when a GOWALK step
	/// completes, so during a walk it still holds the tile being left.
	/// </summary>
	public XY_INT_POSITION 	m_CurMapPosition;
	/// <summary>
	/// Destination tile of the current GOWALK step, set through SetNextMovePos before the state
	/// change.
	/// </summary>
	public XY_INT_POSITION 	m_NextMoveMapPos;
	public tk2dSprite m_ResourceSprite;
	/// <summary>
	/// Amount of resource carried. While nonzero, Update_IDLE targets the player castle and
	/// Update_ATTACK_MOVE skips fighting; Relationship pays it out as gold at the castle.
	/// </summary>
	public int m_ResourceCnt;
	public tk2dSprite	m_ShadowSprite;
	public GameObject m_ShadowAnimationMangerObj;
	public UIToggle		m_ForListCheckBox;
	public GameObject	m_BtnObj;
	private int 		m_CurOrderListIndex = 0;
	/// <summary>
	/// When true, OnClick selects this object as the editor brush, Init leaves m_UpdateEnable off,
	/// and castles do not register with the battle manager. Enable clears it.
	/// </summary>
	public bool m_isEditList;
	/// <summary>
	/// Copy of the state that SetState writes together with m_ObjectState. isDie reads this copy,
	/// while FixedUpdate dispatches on m_ObjectState.
	/// </summary>
	private OBJECTSTATE m_CurState;
	/// <summary>
	/// False right after SetState. Each Update_ handler runs its entry block when it sees false and
	/// then sets it true, so the block runs once per state entry.
	/// </summary>
	private bool m_StateLoop;
	/// <summary>
	/// Seconds since the last SetState, advanced in FixedUpdate. Update_DELETE uses it to keep a
	/// dying object visible for a minimum time.
	/// </summary>
	private float m_StateTime;
	public bool m_isControlChar;
	// UI
	public UISlider 	m_HPBar;
	public UISprite		m_HpBarForegroundSprite;
	public UISlider 	m_ExpBar;
	public GameObject	m_ArrowEffectObj;
	/// <summary>
	/// Time of the last move, used by ExistMoveDelay to allow an enemy at most one move per second.
	/// </summary>
	private float m_LastMoveTime;
	private bool m_OnceArrival;
	/// <summary>
	/// Time spent in the current GOWALK step; divided by m_WalkingTime it gives the fraction of the
	/// way between the two tiles.
	/// </summary>
	private float m_MovePassedTime;
	/// <summary>
	/// Time.time at the previous GOWALK tick, used to advance m_MovePassedTime.
	/// </summary>
	private float m_LastCheckMovePassedTime;
	private float m_IdleTime;
	private float m_LastCheckIdleTime;
	private float m_IdleUpdateTime;
	/// <summary>
	/// Pause between player waves in PlayerCastleProcess. It starts at 0, so the first wave opens
	/// at once, and is set to 24 seconds once a wave spawns.
	/// </summary>
	private float m_PlayerRespawnPhaseDeleyTime;
	private float m_LastPlayerRespawnPhaseTime;
	private int m_PlayerRespawnCnt;
	/// <summary>
	/// Countdown in Update_PLAYER_RESPAWN. Starting at 1 makes the first spawn wait one second.
	/// </summary>
	private float m_LeftRespawnTime = 1;
	private bool m_PlayerWaveOn;
	private int m_PlayerWaveCnt;
	/// <summary>
	/// Spawns per wave in PlayerCastleProcess; waves 0 to 4 overwrite it with 4.
	/// </summary>
	private int m_PlayerRespawnMaxCnt = 7;
	private float m_PlayerRespawnTime;
	
	public OBJECTSTATE m_ObjectState = OBJECTSTATE.IDLE;
	
	public UILabel m_DebugLabel; // debug

	private bool m_EnemyMoveCoinOnce = true;
	/// <summary>
	/// Set when the coin flight started by MoveCoinToGoldUI completes; Enable clears it.
	/// </summary>
	private bool m_EnemyMoveCoinPassEnd;

	private int m_FindPathCnt; // debug

	/// <summary>
	/// Next node returned by the previous path query. If a new query returns the same node,
	/// Update_ATTACK_MOVE waits 3 seconds before querying again.
	/// </summary>
	private XY_INT_POSITION m_OldFollowTargetPos;
	/// <summary>
	/// Time of the last path query in Update_ATTACK_MOVE; it may be pushed slightly into the future
	/// to absorb tick overshoot.
	/// </summary>
	private float m_LastFollowTargetUpdateTime;
	/// <summary>
	/// Delay before the next path query: 0 while the path advances, 3 seconds after a query that
	/// returned the same node.
	/// </summary>
	private float m_FollowTargetUpdateTime;

	/// <summary>
	/// Follows m_AnimationMangerObj once Enable sets its target. HitDir pushes its local position,
	/// and lasers aim at its transform.
	/// </summary>
	public SmoothTransformConstraint m_SmoothTransformConstraint;

	public Transform m_DieTarget;

	public UILabel	m_LevelLabel;
	public bool m_UpdateEnable;
	/// <summary>
	/// Enemy spawn helper run by Update_ENEMY_RESPAWN. It is loaded with the stage table on state
	/// entry and updated with this tile on every tick after.
	/// </summary>
	private EnemyRespawn m_EnemyRespawn = new EnemyRespawn();
	private int m_ReinforceCnt;

	public Transform m_FirePos;
	/// <summary>
	/// Combat stats. Enable replaces the whole object, Init sets its level, and SetCharStatInfo
	/// fills the rest.
	/// </summary>
	public CharStatInfo m_CharStatInfo = new CharStatInfo();
	// -------------------------------------------------

	
	private Vector3 m_RandomPosForMove;
	/// <summary>
	/// Negated depth of the current clip. Added to y/1000, it gives the sprite's z.
	/// </summary>
	private float m_DefaultDepthZ;

	public int	m_AttachedEnemyCnt;

	public InMapObject m_TargetObj;
	public XY_INT_POSITION 	m_TargetPosXY;
	private InMapObject 	m_Miner;
	public GameObject	m_EffectRoot;
	public GameObject m_EnemyDieEffect;
	public GameObject m_EnemyCrystalBackEffect;
	public GameObject m_BombermanExplotionEffect;
	public LaserTestCode m_Laser;
	public GameObject 	m_AttackRangeObj;
	public MeshRenderer 	m_MainSpriteMeshRenderer;
	public Material 		m_OriginalMaterial;
	public Material 		m_BrightMaterial;

	/// <summary>
	/// Length of one hit flash in seconds; m_CurBrightTime counts it down in BrightUpdate while
	/// m_Brighting is set.
	/// </summary>
	public float m_BrightTime = 0.1f;
	public float m_CurBrightTime = 0.1f;
	public bool 	m_Brighting;
	
	public DetectOnHoverMousePressed	m_DetectOnHoverMousePressed;

	/// <summary>
	/// Firing helper. Enable replaces it and Init binds it to this object, so Init must run after
	/// Enable.
	/// </summary>
	public FireSystem	m_FireSystem = new FireSystem();

	private bool m_Retreat;
	private int m_RetreatTileCnt;
	private float m_UpdateInterval = 0.1f;
	public FxmTestSingleMainDirectInput m_EffectManager;

	/// <summary>
	/// Identifier taken from the shared counter in Enable, so every use of the object, including
	/// reuse of the same instance, gets a new value. It is sent with the boss reward request.
	/// </summary>
	public long m_UniqueIndex;
	/// <summary>
	/// Shared by all instances. Enable increments it before copying, so the first value handed out
	/// is 1.
	/// </summary>
	public static long m_UniqueIndexGenerator = 0;

	/// <summary>
	/// Update_DELETE keeps a dead boss on the map while this is false; Enable clears it.
	/// </summary>
	public bool m_ReceiveBossRewardItem = false;
#region Talk
	public GameObject TalkObj;
	public UISprite TalkBalloonSprite;
	public UILabel TalkLabel;
	/// <summary>
	/// Seconds the balloon stays open once FixedUpdate shows it.
	/// </summary>
	public float TalkBoxShowLeftTime;
	/// <summary>
	/// Delay before the balloon appears, counted down in FixedUpdate. After the balloon closes it
	/// is set to a very large value so the balloon stays closed until the next SetTalk.
	/// </summary>
	private float m_TalkStartLeftTime;
#endregion Talk

	private bool m_isAliveFirstUpdatePass;
	/// <summary>
	/// Queues a speech balloon that FixedUpdate opens after MessageShowLeftTime seconds and keeps
	/// open for 2 seconds. The balloon is sized to the label width plus 16, with a fixed height of
	/// 47.
	/// </summary>
	public void SetTalk(string _Message, float MessageShowLeftTime)
	{
		m_TalkUse++;

		m_TalkStartLeftTime = MessageShowLeftTime;

		TalkLabel.text = _Message;
		TalkLabel.AssumeNaturalSize();
		TalkBalloonSprite.SetDimensions(TalkLabel.width + 16, 47);
		TalkBoxShowLeftTime = 2.0f;
	}

	/// <summary>
	/// Starts a retreat: while m_Retreat is set, Update_ATTACK_MOVE targets the player castle. The
	/// retreat ends after two free steps or when the castle's tile is reached.
	/// </summary>
	public void SetRetreat()
	{
		m_Retreat = true;
		m_RetreatTileCnt = 0;
		this.SetState(OBJECTSTATE.ATTACK_MOVE);
	}

	/// <summary>
	/// Counts the flash down each tick and ends it once the remaining time goes below zero.
	/// </summary>
	private void BrightUpdate()
	{
		if (!m_Brighting)
			return;

		m_CurBrightTime -= Time.deltaTime;
		if(m_CurBrightTime < 0.0f)
		{
			m_Brighting = false;
			SetBright(false);
		}
	}

	/// <summary>
	/// Both branches reload m_CurBrightTime and differ only in m_Brighting, so a new hit during a
	/// flash restarts the full duration.
	/// </summary>
	private void SetBright(bool _isBright)
	{
		if (_isBright)
		{
			m_CurBrightTime = m_BrightTime;
			m_Brighting = true;
		}
		else
		{
			m_CurBrightTime = m_BrightTime;
			m_Brighting = false;
		}
	}

	/// <summary>
	/// Shows the carried-resource icon and replaces the count rather than adding to it. FOOD and
	/// JEWEL share a sprite; any other type keeps the previous sprite.
	/// </summary>
	public void GetResource(RESOURCETYPE _ResorceType, int _ResouceCnt)
	{
		m_ResourceSprite.gameObject.SetActive(true);
		m_ResourceCnt = _ResouceCnt;
		switch(_ResorceType)
		{
			case RESOURCETYPE.FOOD:
				m_ResourceSprite.SetSprite("mine");
			break;
			case RESOURCETYPE.WOOD:
				m_ResourceSprite.SetSprite("obj_05");
			break;
			case RESOURCETYPE.JEWEL:
				m_ResourceSprite.SetSprite("mine");
			break;
		}
	}

	/// <summary>
	/// Turns on the arrow helper for a flight from _Master to _Target.
	/// </summary>
	public void SetArrow(InMapObject _Target, InMapObject _Master)
	{
		m_Arrow.Enable();
		m_isArrow = true;
		m_Arrow.SetArrow(_Target, _Master);
		m_Arrow.enabled = true;
	}

	/// <summary>
	/// Resets per-use state so a reused object starts clean. It must run before Init, because
	/// ImageSetUp only ORs target and behaviour flags in and appends clips, so it relies on the
	/// clearing done here.
	/// </summary>
	public void Enable()
	{
		if (m_Brighting)
			SetBright(false);

		// Leaves no flash time; the line above has already cleared m_Brighting if a flash was
		// running.
		m_CurBrightTime = 0.0f;
		m_Enable = true;
		// SetAnimation may have left a boss sprite rotated 180 degrees, so the rotation is reset.
		m_Sprite.transform.localRotation = Quaternion.Euler(0, 0, 0);

		TalkObj.SetActive(false);
		TalkBoxShowLeftTime = 0;

		m_AniList.Clear();
		m_OrderList.Clear();
		m_Sprite.gameObject.SetActive(true);
		// Points the smooth-follow child back at the animation root.
		m_SmoothTransformConstraint.target = m_AnimationMangerObj.transform;
		m_ShadowAnimationMangerObj.SetActive(false);
		// Fresh stats, so no HP, level or boss flag from a previous use survives.
		m_CharStatInfo = new CharStatInfo();
		gameObject.SetActive(true);
		m_ResourceSprite.gameObject.SetActive(false);
		m_TeamMark.gameObject.SetActive(false);
		m_Laser.gameObject.SetActive(false);
		// Replaced here and bound in Init, so Init must follow Enable.
		m_FireSystem = new FireSystem();
		m_LevelLabel.gameObject.SetActive(false);
		nCurAnimationNamePreFix = 0;
		m_ObjectType = OBJECTTYPE.NONE;
		
		m_ObjectTypeString = string.Empty;
		m_TargetObj = null;
		m_OrderList.Clear();
		m_ObjectState = OBJECTSTATE.IDLE;
		// Forces the next GetNextNode call to request a new path instead of reading an old list.
		m_LastGoalPos.nX = -1;
		m_LastGoalPos.nY = -1;		
		m_BtnObj.SetActive(false);
		m_CurOrderListIndex = 0;
		m_isEditList = false;
		m_StateLoop = false;
		m_isControlChar = false;
		m_EnemyMoveCoinPassEnd = false;
		
		m_SpecificType = SPECIFICTYPE.NONE;
		m_TargetList = OBJECTTYPE.NONE;
		
		m_HPBar.gameObject.SetActive(false);
		m_ExpBar.gameObject.SetActive(false);
		
		m_LastMoveTime = 0;
		m_OnceArrival = false;
		m_MovePassedTime = 0;
		m_LastCheckMovePassedTime = 0;
		
		m_IdleTime = 0;
		m_LastCheckIdleTime = 0;
		m_IdleUpdateTime = 0;
		
		// A name no clip uses, so the first SetAnimation call always applies.
		m_CurAnimationName = "-1";
		m_FindPathCnt = 0;
		
		m_LastFollowTargetUpdateTime = 0;
		m_FollowTargetUpdateTime = 0;
		m_CurMapPosition = new XY_INT_POSITION(0, 0);
		m_OldFollowTargetPos = new XY_INT_POSITION(0,0);
		m_CurState = OBJECTSTATE.IDLE;
		m_ReinforceCnt = 0;
		// Off until ImageSetUp turns it on for the kinds that follow their animation root.
		m_SmoothTransformConstraint.enabled = false;
		m_isArrow = false;
		m_Arrow.enabled = false;
		m_isWeapon = false;

		m_SmoothTransformConstraint.gameObject.transform.localPosition = Vector3.zero;
		m_Sprite.gameObject.transform.localPosition = Vector3.zero;
		m_Sprite.gameObject.transform.localRotation = Quaternion.identity;
		m_DebugLabel.gameObject.SetActive(false);
		m_DebugLabel.gameObject.transform.localPosition = new Vector3(-4, 45, -3);

		// New unique id for this use of the object.
		m_UniqueIndexGenerator++;
		m_UniqueIndex = m_UniqueIndexGenerator;

		m_ReceiveBossRewardItem = false;

		m_Laser.SetLaserTargetTransform(null);

		// Passes m_EffectRoot, the parent under which this class attaches effect instances.
		NGUI_IDManager.ClearSubObj(m_EffectRoot);
	}

	/// <summary>
	/// Deactivating the GameObject stops Unity from calling FixedUpdate, and m_UpdateEnable stays
	/// false until Init sets it again.
	/// </summary>
	public void Disable()
	{
		m_Enable = false;
		m_TargetList = OBJECTTYPE.NONE;
		this.gameObject.SetActive(false);
		m_UpdateEnable = false;
	}

	/// <summary>
	/// Knock-back: adds the force to the smooth-follow child's local position and leaves the tile
	/// position unchanged.
	/// </summary>
	public void HitDir(Vector3 _Force)
	{
		m_SmoothTransformConstraint.gameObject.transform.localPosition += _Force;
	}

	/// <summary>
	/// Fills m_CharStatInfo by object kind from tables and fixed numbers, then applies a shared
	/// tail: detect range times 10, exp cleared, HP set to max, walking time halved, and original
	/// attack and walk times saved. It reads m_Type and the current level, so Init must set them
	/// first, and AddExp calls it again on level-up. Kinds not listed keep max HP 10 and whatever
	/// else the info already held.
	/// </summary>
	public void SetCharStatInfo()
	{
		MapFile Map = Main.m_MapManager.GetCurMapFile();

		m_CharStatInfo.m_MaxHP = 10;
		// Saved because the non-boss player branch replaces the whole info object and has to
		// restore the level afterwards.
		int CurLevel = m_CharStatInfo.m_CurLevel;
		CharStateTable CurCharStateTable = null;

		if (m_ObjectType == OBJECTTYPE.PLAYER)
		{
			m_HpBarForegroundSprite.color = Color.cyan;
			BossTable CurBossTable = Main.m_GameTableManager.Find_BST_Table(m_Type);
			StageStateTable CurStateTable = Main.m_Stage.GetCurStageTable();
			// Boss status comes from the table row's isBoss field, not from the level.
			if (CurBossTable.isBoss == 1)
			{
				m_CharStatInfo.m_isBoss = true;
				m_CharStatInfo.m_WalkingTime = 0.7f;
				m_CharStatInfo.m_AttackRange = CurBossTable.AttackRange;
				// 공격 쿨타임
				m_CharStatInfo.m_fAttackTime = 0.5f;
				m_CharStatInfo.m_fDefense = 0;
				// Player boss stats grow with the boss's own showfloor. For example,
				// showfloor 10 gives attack 45 + 5 = 50 and max HP 450 + 10 = 460.
				m_CharStatInfo.m_AttackStr = 45 + CurBossTable.showfloor * 0.5f;
				m_CharStatInfo.m_MaxHP = 450 + CurBossTable.showfloor;
				m_CharStatInfo.m_DetectRange = 1200;
			}
			else
			{
				// Army base stats scale linearly with level: a base attack of 10 at level 3
				// becomes 30, and max HP scales the same way.
				m_CharStatInfo = CommonFuctions.GetArmyStatValue((ARMYTYPE)m_Type);
				m_CharStatInfo.m_CurLevel = CurLevel;
				m_CharStatInfo.m_AttackStr *= m_CharStatInfo.m_CurLevel;
				m_CharStatInfo.m_MaxHP *= m_CharStatInfo.m_CurLevel;
				m_CharStatInfo.m_isBoss = false;
				m_CharStatInfo.m_fDefense = 0;
				m_CharStatInfo.m_DetectRange = 800;
			}
		}
		// Enemy stats are fixed values for a boss or a normal enemy, then reduced on low floors.
		if (m_ObjectType == OBJECTTYPE.ENEMY)
		{
			m_HpBarForegroundSprite.color = Color.red;
			float CurEnemyMultyply = 1.0f;
			
			// Stage 별 일반 적 강화
			StageStateTable CurStateTable = Main.m_Stage.GetCurStageTable();
			float CurFloor = CurStateTable.m_Floor;

			BossTable CurBossTable = Main.m_GameTableManager.Find_BST_Table(m_Type);

			m_CharStatInfo.m_AttackRange = CurBossTable.AttackRange;
			// Boss status comes from the table row.
			if (CurBossTable.isBoss == 1)
				m_CharStatInfo.m_isBoss = true;
			else
				m_CharStatInfo.m_isBoss = false;

			if (m_CharStatInfo.m_isBoss)
			{
				m_CharStatInfo.m_fAttackTime = 0.5f;
				
				m_CharStatInfo.m_WalkingTime = 1.2f;
				m_CharStatInfo.m_AttackStr = 15;
				m_CharStatInfo.m_MaxHP = 400;
			}
			else
			{
				m_CharStatInfo.m_fAttackTime = 1.0f;
				
				m_CharStatInfo.m_WalkingTime = 0.8f;		
				m_CharStatInfo.m_AttackStr = 20;
				m_CharStatInfo.m_MaxHP = 60;
			}
			
			// On floors up to 12, attack and HP are divided by 5: a normal enemy there gets attack
			// 20/5 = 4 and HP 60/5 = 12, and a boss gets 3 and 80.
			if(CurStateTable.m_Floor <= 12)
			{
				m_CharStatInfo.m_AttackStr /= 5;
				m_CharStatInfo.m_MaxHP /= 5;
			}
			
			m_CharStatInfo.m_fDefense = 0;
			m_CharStatInfo.m_DetectRange = 800;
		}
		
		// Only type 0 is filled in. Max HP is 500 plus the stat window's base-HP bonus.
		if (m_ObjectType == OBJECTTYPE.PLAYERCASTLE)
		{
			StageStateTable StateTable = Main.m_Stage.GetCurStageTable();
			float Floor = StateTable.m_Floor;
			m_HpBarForegroundSprite.color = Color.yellow;
			switch(m_Type)
			{
			case 0:
				m_CharStatInfo.m_WalkingTime = 0.52f;
				m_CharStatInfo.m_AttackRange = 100;
				m_CharStatInfo.m_fAttackTime = 1;
				m_CharStatInfo.m_AttackStr = 200;
				m_CharStatInfo.m_MaxHP = 500 + Main.m_StatWindow.GetStatValue(StatTypeIndex.MyBaseIncreaseHP);
				m_CharStatInfo.m_DetectRange = 120;
				break;
			}
		}

		if (m_ObjectType == OBJECTTYPE.VILLAGE)
		{
			switch(m_Type)
			{
			case 0:
				m_CharStatInfo.m_WalkingTime = 0.52f;
				m_CharStatInfo.m_AttackRange = 1000;
				m_CharStatInfo.m_fAttackTime = 1;
				m_CharStatInfo.m_AttackStr = 200;
				m_CharStatInfo.m_MaxHP = 20000;
				m_CharStatInfo.m_DetectRange = 1000;
				break;
			}
		}		

		if (m_ObjectType == OBJECTTYPE.LASERTOWER)
		{
			m_CharStatInfo.m_WalkingTime = 0.52f;
			m_CharStatInfo.m_AttackRange = 200;
			m_CharStatInfo.m_fAttackTime = 1;
			m_CharStatInfo.m_AttackStr = 200;
			m_CharStatInfo.m_MaxHP = 20000;
			m_CharStatInfo.m_DetectRange = 200;
		}		
		
		// Attack grows with floor as 50 + floor × m_fEnemyLaserAttackX; for example, floor 4 with
		// a factor of 10 gives 90.
		if (m_ObjectType == OBJECTTYPE.ENEMYCASTLE)
		{
			StageStateTable CurStateTable = Main.m_Stage.GetCurStageTable();
			switch(m_Type)
			{
			case 0:
				m_CharStatInfo.m_WalkingTime = 0.52f;
				m_CharStatInfo.m_AttackRange = 400;
				m_CharStatInfo.m_fAttackTime = 1;
				m_CharStatInfo.m_AttackStr = 50 + CurStateTable.m_Floor * CommonFuctions.m_fEnemyLaserAttackX;
				m_CharStatInfo.m_MaxHP = 100;
				m_CharStatInfo.m_DetectRange = 400;
				break;
			}
		}

		if (m_ObjectType == OBJECTTYPE.PLAYERTOWER)
		{
			switch(m_Type)
			{
			case 0:
				m_CharStatInfo.m_WalkingTime = 0.52f;
				m_CharStatInfo.m_AttackRange = 100;
				m_CharStatInfo.m_fAttackTime = 1;
				m_CharStatInfo.m_AttackStr = 400;
				m_CharStatInfo.m_MaxHP = 4000;
				m_CharStatInfo.m_DetectRange = 120;
				break;
			}
		}
		if (m_ObjectType == OBJECTTYPE.ENEMYTOWER)
		{
			switch(m_Type)
			{
			case 0:
				m_CharStatInfo.m_WalkingTime = 0.52f;
				m_CharStatInfo.m_AttackRange = 100;
				m_CharStatInfo.m_fAttackTime = 2;
				m_CharStatInfo.m_AttackStr = 400;
				m_CharStatInfo.m_MaxHP = 30000;
				m_CharStatInfo.m_DetectRange = 120;
				break;
			}
		}		
		
		// 10배로 늘린다
		m_CharStatInfo.m_DetectRange *= 10;
		// From here every kind shares the tail. After the scaling above, the detect range is 8000
		// for a normal enemy or non-boss player (800 × 10) and 12000 for a player boss.
		m_CharStatInfo.m_MaxExp = 100;
		// Starts at full health, which is why AddExp has to restore HP for non-players after
		// calling this.
		m_CharStatInfo.m_CurHP = m_CharStatInfo.m_MaxHP;
		m_CharStatInfo.m_Exp = 0;
		m_LevelLabel.text = string.Format("Lv.{0}", m_CharStatInfo.m_CurLevel);
		
		// Halved after the per-kind values: a normal enemy's 0.8 becomes 0.4 seconds per tile. The
		// Ori copies hold the halved values.
		m_CharStatInfo.m_WalkingTime *= 0.5f;
		m_CharStatInfo.m_fAttackTimeOri = m_CharStatInfo.m_fAttackTime;
		m_CharStatInfo.m_WalkingTimeOri = m_CharStatInfo.m_WalkingTime;
	}
	
	

	/// <summary>
	/// NGUI click handler that does nothing while the map is closed. In edit-list mode it makes
	/// this object the editor brush. With a brush selected, touch id -1, -3 or -100 plus left shift
	/// adds the brush's object on this tile, and touch id -2 removes it. Otherwise the click goes
	/// to TouchObject.
	/// </summary>
	public void OnClick()
	{
		if (Main.m_MapManager.isMapOpen() == false)
			return;
		
		string DebugStr =
			string.Format("{0}   {1}", m_StartOrder.m_TargetPos.nX, m_StartOrder.m_TargetPos.nY);
		

		if (m_isEditList)
		{
			Main.m_Stage.m_CurDrawObj = this;
		}	
		else
		if (Main.m_Stage.m_CurDrawObj)
		{
			if (UICamera.currentTouchID == -1 || 
				UICamera.currentTouchID == -3 || 
				UICamera.currentTouchID == -100)
			{
				if (Input.GetKey(KeyCode.LeftShift))
				{
					Main.m_Stage.ADDIngameObject(Main.m_Stage.m_CurDrawObj.m_ObjectTypeString, Main.m_Stage.m_CurDrawObj.m_Type, m_StartOrder.m_TargetPos.nX, m_StartOrder.m_TargetPos.nY);
				}

			}
			if (UICamera.currentTouchID == -2)
			{
				print("Remove");
				Main.m_Stage.RemoveIngameObject(Main.m_Stage.m_CurDrawObj.m_ObjectTypeString, Main.m_Stage.m_CurDrawObj.m_Type, m_StartOrder.m_TargetPos.nX, m_StartOrder.m_TargetPos.nY);
			}
		}	
		else
		{
			print("OnClick --------------------------------------------------------------------------");
			TouchObject();
		}
	}
	
	/// <summary>
	/// OR adds the bits and leaves the others set, so the set only grows until Enable or Disable
	/// clears it.
	/// </summary>
	private void AddTargetFlag(OBJECTTYPE _Flag)
	{
		m_TargetList |= _Flag;
	}
	
	/// <summary>
	/// AND with the complement clears just the given bits.
	/// </summary>
	private void RemoveTargetFlag(OBJECTTYPE _Flag)
	{
		m_TargetList &= ~_Flag;
	}
	
	private void AddSpecificFlag(SPECIFICTYPE _Flag)
	{
		m_SpecificType |= _Flag;
	}
	
	private void RemoveSpecificFlag(SPECIFICTYPE _Flag)
	{
		m_SpecificType &= ~_Flag;
	}
	
	
	/// <summary>
	/// Reacts to a plain click by kind: towers open the tower popup, and clicking an enemy sends
	/// every player unit except types 3 and 4 to fight it. Tiles and mines ignore the click.
	/// </summary>
	private void TouchObject()
	{
		switch (m_ObjectType)
		{
		case OBJECTTYPE.TILE:
			break;
		case OBJECTTYPE.EMPTYTOWER:
		case OBJECTTYPE.LASERTOWER:
			Main.m_TowerPopupWindowManager.OpenWindow(this);
			break;
		case OBJECTTYPE.ENEMY:
			List<InMapObject> PlayerList = Main.m_Stage.FindObjs(OBJECTTYPE.PLAYER, -1);			

			for (int i = 0; i < PlayerList.Count; i++)
			{
				if (PlayerList[i].m_Type == 4 || PlayerList[i].m_Type == 3)
					continue;

				PlayerList[i].SetTargetObj(this);
				PlayerList[i].SetState(OBJECTSTATE.FIGHTING);
			}
			break;
		case OBJECTTYPE.MINE:
			break;
		}
	}

	public bool isAnimationPlaying()
	{		
		return m_UISpriteAnimation.isPlaying;
	}
	
	/// <summary>
	/// Switches to a named clip from m_AniList and places the sprites. A repeated name returns at
	/// once. Bosses mirror the sprite for right-facing clips. Depth z is y/1000 minus the clip
	/// depth, plus 10 for tiles, and the shadow sits 0.01 behind. An unknown name still updates
	/// m_CurAnimationName and z, but keeps the previous depth and animator settings.
	/// </summary>
	public void SetAnimation(string _AniName)
	{		
		if (m_CurAnimationName == _AniName)
			return;

		if (m_CharStatInfo.m_isBoss)
		{
			if (_AniName == "walk_right" || _AniName == "attack_right")
			{
				// Boss clips for left and right can share one sprite set (AniType 1 uses the same
				// prefix for every direction), so turning 180 degrees around y mirrors the art for
				// right-facing clips.
				m_Sprite.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			}
			else
			{
				m_Sprite.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			}
		}

		m_CurAnimationName = _AniName;		
		AnimationInfo AniInfo = m_AniList.Find(rdm => rdm.m_AniName == _AniName);
		if (AniInfo != null)
			m_DefaultDepthZ = -AniInfo.m_Depth;
		// For example, y = 200 with clip depth 3 gives z = 0.2 − 3 = −2.8, and a tile gets 7.2.
		// Higher objects get larger z.
		float DepthZ = gameObject.transform.localPosition.y / 1000.0f + m_DefaultDepthZ;
		if (m_ObjectType == OBJECTTYPE.TILE || m_ObjectType == OBJECTTYPE.EDITTILE)
		{
			DepthZ += 10;
		}
		Vector3 SpritePos = m_Sprite.transform.localPosition;
		SpritePos.z = DepthZ;
		m_Sprite.transform.localPosition = SpritePos;

		Vector3 ShadowPos = m_ShadowAnimationMangerObj.transform.localPosition;
		ShadowPos.z = DepthZ + 0.01f;
		m_ShadowAnimationMangerObj.transform.localPosition = ShadowPos;
				
		if (AniInfo != null)
		{
			// Frame rate 0 means one still sprite named by the prefix, with the animator turned
			// off.
			if (AniInfo.m_FrameRate == 0)
			{
				m_Sprite.SetSprite(AniInfo.m_NamePreFix);
				m_UISpriteAnimation.enabled = false;
			}
			else
			{
				// Otherwise the animator is pointed at the sprite set registered by
				// AddAnimationInfo and restarted from its first frame.
				m_UISpriteAnimation.m_pCurCharAniSet = m_UISpriteAnimation.FindSpriteCollectionList(m_ObjectTypeString, m_Type, _AniName, AniInfo.m_NamePreFix);
				m_UISpriteAnimation.framesPerSecond = AniInfo.m_FrameRate;
				m_UISpriteAnimation.enabled = true;
				m_UISpriteAnimation.m_LoopReverse = AniInfo.m_Reverse;
				m_UISpriteAnimation.loop = AniInfo.m_Loop;
				m_UISpriteAnimation.Reset();
			}
			m_AnimationMangerObj.transform.localPosition = Vector3.zero;
						
			if (m_ObjectType != OBJECTTYPE.TILE && m_ObjectType != OBJECTTYPE.EDITTILE)
			{
				Vector3 AniRootPos = m_AnimationMangerObj.transform.localPosition;				
				tk2dSpriteDefinition CurTK2DSprit = m_Sprite.GetCurrentSpriteDef();
				float Scale = m_Sprite.gameObject.transform.localScale.x;
				// Raises the animation root by half of the sprite definition's
				// untrimmedBoundsData[1].y times the x scale, minus 25; for example, 100 at scale
				// 0.9 gives 45 − 25 = 20.
				AniRootPos.y = (CurTK2DSprit.untrimmedBoundsData[1].y * Scale)/2.0f - 25;
				m_AnimationMangerObj.transform.localPosition = AniRootPos;				
				
				if (m_ObjectType == OBJECTTYPE.ENEMY || m_ObjectType == OBJECTTYPE.PLAYER)
				{
					// Characters pick the larger or smaller shadow by the table's boss flag.
					BossTable CurBossTable = Main.m_GameTableManager.Find_BST_Table(m_Type);
					if (CurBossTable.isBoss == 1)
					{
						m_ShadowSprite.SetSprite("shadow_02");
					}
					else
					{
						m_ShadowSprite.SetSprite("shadow_01");
					}
				}
			}			
			m_ShadowSprite.MakePixelPerfect();
		}
	}

	//--------------------------------------------------------------
	public void SetCharAnimation()
	{
		// Rebuilds the clip list for a character from its BossTable row, which supplies the sprite
		// path, fire position, attack frame rate, AniType and weapon. A death clip is chosen by
		// kind and type, then AniType picks the naming: 0 has a sprite set per direction with the
		// level in the name, 1 shares one walk set and one attack set across directions, and 2
		// uses the path alone for every clip.
		m_AniList.Clear();

		string NamePreFix = string.Empty;
		string TargetPath = string.Empty;
		int	AttackFrame = 12;
		int	WalkingFrame = 12;
		int AniType = 0;

#region Align Ani Type
		BossTable CurBossTable = Main.m_GameTableManager.Find_BST_Table(m_Type);
		TargetPath = CurBossTable.strJobText;
		m_FirePos.localPosition = CurBossTable.FirePos;
		
		// A value of 0 in the table keeps the default of 12 frames per second.
		if (CurBossTable.AttackAniSpeed != 0)
		{
			AttackFrame = (int)CurBossTable.AttackAniSpeed;
		}
		AniType = CurBossTable.AniType;

		// Unknown weapon strings leave m_WeaponType as it was.
		if (CurBossTable.WeaponType != null)
		{
			switch (CurBossTable.WeaponType)
			{
			case "ARROW":				
				SetWeaponType(WEAPONTYPE.ARROW);
				break;
			case "FIREBALL":
				SetWeaponType(WEAPONTYPE.FIREBALL);
				break;
			case "BLUEBALL":
				SetWeaponType(WEAPONTYPE.BLUEBALL);
				break;
			case "SWORDTRACE":
				SetWeaponType(WEAPONTYPE.SWORDTRACE);
				break;
			case "HEALBALL":
				SetWeaponType(WEAPONTYPE.HEALBALL);
				break;
			case "ATTACK_LASER":
				SetWeaponType(WEAPONTYPE.ATTACK_LASER);
				break;
			case "SLOW_LASER":
				SetWeaponType(WEAPONTYPE.SLOW_LASER);
				break;
			case "TRANSFORM_LASER":
				SetWeaponType(WEAPONTYPE.TRANSFORM_LASER);
				break;
			case "INCREASE_DAMAGE_LASER":
				SetWeaponType(WEAPONTYPE.INCREASE_DAMAGE_LASER);
				break;
			case "BOSSINVISIBLEATTACK" :
				SetWeaponType(WEAPONTYPE.BOSSINVISIBLEATTACK);
				break;				
			}
		}

		// The level goes into names as "0{1}", so level 3 gives "cha_<path>_03_walk_down_".
		// Because AddExp calls this again after a level-up, a new level switches the art.
		int FirstIndex = m_CharStatInfo.m_CurLevel;
#endregion Align Ani Type

		if (m_ObjectType == OBJECTTYPE.PLAYER)
		{
			// Type 4 players use a 30 fps effect clip as their death clip; other players use a
			// looping 4 fps clip.
			if (m_Type == 4)
			{
				NamePreFix = string.Format("effect_02_");
				AddAnimationInfo("die", 30, NamePreFix, 3, false, false);
			}
			else
			{
				NamePreFix = string.Format("cha_etc_01_");
				AddAnimationInfo("die", 4, NamePreFix, 3, true, false);
			}
		}		
		if (m_ObjectType == OBJECTTYPE.ENEMY)
		{
			// Bosses, type 47 and all other enemies each get their own non-looping death clip.
			if (m_CharStatInfo.m_isBoss)
			{
				NamePreFix = string.Format("eff_bossdie_");
				AddAnimationInfo("die", 8, NamePreFix, 3, false, false);
			}
			else
			if (m_Type == 47)
			{
				NamePreFix = string.Format("mon_slimedie_");
				AddAnimationInfo("die", 6, NamePreFix, 3, false, false);
			}
			else
			{
				NamePreFix = string.Format("ingame_eff_attack_");
				// Enemy Die Animation			
				AddAnimationInfo("die", 30, NamePreFix, 3, false, false);
			}			
		}
	
		// Any other AniType adds only the death clip, so the later SetAnimation("idle") in
		// ImageSetUp finds no entry.
		switch(AniType)
		{
		case 0 :
			NamePreFix = string.Format("cha_{0}_0{1}_walk_down_", TargetPath, FirstIndex);
			// Idle reuses the walk_down frames at 4 frames per second.
			AddAnimationInfo("idle", 4, NamePreFix, 3, true, false);
			
			NamePreFix = string.Format("cha_{0}_0{1}_walk_up_", TargetPath, FirstIndex);
			AddAnimationInfo("walk_up",	WalkingFrame, NamePreFix, 3, true, false);
				
			NamePreFix = string.Format("cha_{0}_0{1}_walk_down_", TargetPath, FirstIndex);
			AddAnimationInfo("walk_down", WalkingFrame, NamePreFix, 3, true, false);
				
			NamePreFix = string.Format("cha_{0}_0{1}_walk_left_", TargetPath, FirstIndex);
			AddAnimationInfo("walk_left", WalkingFrame, NamePreFix, 3, true, false);
				
			NamePreFix = string.Format("cha_{0}_0{1}_walk_right_", TargetPath, FirstIndex);
			AddAnimationInfo("walk_right", WalkingFrame, NamePreFix, 3, true, false);
				
			NamePreFix = string.Format("cha_{0}_0{1}_attack_up_", TargetPath, FirstIndex);
			AddAnimationInfo("attack_up", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("cha_{0}_0{1}_attack_down_", TargetPath, FirstIndex);
			AddAnimationInfo("attack_down", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("cha_{0}_0{1}_attack_left_", TargetPath, FirstIndex);
			AddAnimationInfo("attack_left", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("cha_{0}_0{1}_attack_right_", TargetPath, FirstIndex);
			AddAnimationInfo("attack_right", AttackFrame, NamePreFix, 3, false, false);
			break;
		case 1 :			
			// Walk and idle clips share one prefix and have the reverse flag set; attack clips
			// share another prefix and play once.
			NamePreFix = string.Format("boss{0}_walk_", TargetPath);
			AddAnimationInfo("idle", WalkingFrame, NamePreFix, 3, true, true);
			
			NamePreFix = string.Format("boss{0}_walk_", TargetPath);
			AddAnimationInfo("walk_up",	WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("boss{0}_walk_", TargetPath);
			AddAnimationInfo("walk_down", WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("boss{0}_walk_", TargetPath);
			AddAnimationInfo("walk_left", WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("boss{0}_walk_", TargetPath);
			AddAnimationInfo("walk_right", WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("boss{0}_attack_", TargetPath);
			AddAnimationInfo("attack_up", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("boss{0}_attack_", TargetPath);
			AddAnimationInfo("attack_down", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("boss{0}_attack_", TargetPath);
			AddAnimationInfo("attack_left", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("boss{0}_attack_", TargetPath);
			AddAnimationInfo("attack_right", AttackFrame, NamePreFix, 3, false, false);			
			break;
		case 2 :						
			// Every clip uses the path itself as the prefix, so only the frame rate, loop and
			// reverse settings tell walk from attack.
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("idle", WalkingFrame, NamePreFix, 3, true, true);
			
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("walk_up",	WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("walk_down", WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("walk_left", WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("walk_right", WalkingFrame, NamePreFix, 3, true, true);
				
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("attack_up", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("attack_down", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("attack_left", AttackFrame, NamePreFix, 3, false, false);
				
			NamePreFix = string.Format("{0}", TargetPath);
			AddAnimationInfo("attack_right", AttackFrame, NamePreFix, 3, false, false);				
			break;
		}	
	}
	
	/// <summary>
	/// Maps the table's attack-sound string to a sound clip. A missing row or an unknown string
	/// plays nothing.
	/// </summary>
	public void PlayAttackSound()
	{		
		BossTable CurBossTable = Main.m_GameTableManager.Find_BST_Table(m_Type);
		
		if (CurBossTable == null)
			return;
		
		switch (CurBossTable.AttckSound)
		{
		case "SWORDATTACK":
			Main.m_SFXManager.PlaySound("SwordAttack", false, 1.0f);
			break;
		case "ARROWFIRE":
			Main.m_SFXManager.PlaySound("ArrowFire", false, 1.0f);
			break;
		case "SWORDATTACK2":
			Main.m_SFXManager.PlaySound("SwordAttack2", false, 1.0f);
			break;
		case "MAGICFIRE":
			Main.m_SFXManager.PlaySound("MagicFire", false, 1.0f);
			break;	
		case "MAGICFIRE2":
			Main.m_SFXManager.PlaySound("fireball_attack", false, 1.0f);
			break;	
		case "MAGICELECTRONIC":
			Main.m_SFXManager.PlaySound("MagicElect", false, 1.0f);
			break;
		}
	}
	
	public void SetWeaponType(WEAPONTYPE _WeaponType)
	{
		m_WeaponType = _WeaponType;
		// Only the four laser kinds also set up m_Laser.
		if (m_WeaponType == WEAPONTYPE.ATTACK_LASER || m_WeaponType == WEAPONTYPE.SLOW_LASER 
			|| m_WeaponType == WEAPONTYPE.TRANSFORM_LASER || m_WeaponType == WEAPONTYPE.INCREASE_DAMAGE_LASER)
		{
			m_Laser.SetLaserType(m_WeaponType);
		}
	}
	

	/// <summary>
	/// Turns the type string into object kind, target and behaviour flags, grid and registration
	/// setup and clips, then activates the animation root, names the GameObject after the string
	/// and starts "idle". Flags are ORed in and clips appended, so Enable must have cleared them.
	/// Unknown strings or unhandled subtypes get only that shared tail, and "idle" then finds no
	/// clip.
	/// </summary>
	public void ImageSetUp(string _ObjType, int _Type)
	{
		switch(_ObjType)
		{
#region Character
		case "player":
			m_ShadowAnimationMangerObj.SetActive(true);
			
			m_ObjectType = OBJECTTYPE.PLAYER;			
			AddTargetFlag(OBJECTTYPE.ENEMY | OBJECTTYPE.HEALPOINT | OBJECTTYPE.MAINDOOR | OBJECTTYPE.ENEMYCASTLE);
			// In challenge mode players search for and move to targets but lack AUTO_ATTACK.
			if (Main.m_ChallengeManger.isChallengeMode())
			{
				AddSpecificFlag(SPECIFICTYPE.AUTO_SEARCH_TARGET | SPECIFICTYPE.MOVE);
			}
			else
			{
				AddSpecificFlag(SPECIFICTYPE.AUTO_SEARCH_TARGET | SPECIFICTYPE.AUTO_ATTACK | SPECIFICTYPE.MOVE);
			}

			
			m_UISpriteAnimation.enabled = true;
			m_SmoothTransformConstraint.enabled = true;
			SetCharAnimation();
			break;
		case "coin":
			m_ShadowAnimationMangerObj.SetActive(true);
			m_ObjectType = OBJECTTYPE.COIN;
			m_UISpriteAnimation.enabled = true;						
			AddAnimationInfo("idle", 30, "coin_", 3, true, false);			
			break;
		case "arrow":
			m_ShadowAnimationMangerObj.SetActive(false);
			m_ObjectType = OBJECTTYPE.ARROW;
			m_UISpriteAnimation.enabled = true;
			// Frame rate 0 shows a still sprite until EXPLOSION switches to "bang".
			AddAnimationInfo("idle", 00, "arrow bolt", 4, false, false);
			AddAnimationInfo("bang", 10, "ingame_eff_attack2_", 4, false, false);
			break;
		case "swordtrace":
			m_ShadowAnimationMangerObj.SetActive(false);
			m_ObjectType = OBJECTTYPE.SWORDTRACE;		
			m_UISpriteAnimation.enabled = true;
			AddAnimationInfo("idle", 00, "SwordTrace", 4, false, false);
			AddAnimationInfo("bang", 10, "ingame_eff_attack2_", 4, false, false);
			break;
		case "bossinvisible":
			m_ShadowAnimationMangerObj.SetActive(false);
			// Uses the SWORDTRACE kind, so Update_EXPLOSION treats it like a sword trace.
			m_ObjectType = OBJECTTYPE.SWORDTRACE;		
			m_UISpriteAnimation.enabled = true;
			AddAnimationInfo("idle", 00, "BossInvisible", 4, false, false);
			AddAnimationInfo("bang", 10, "ingame_eff_attack2_", 4, false, false);
			break;
		case "fireball":
			m_ShadowAnimationMangerObj.SetActive(false);
			m_ObjectType = OBJECTTYPE.FIREBALL;			
			m_UISpriteAnimation.enabled = true;
			AddAnimationInfo("idle", 30, "effect_01_", 4, true, false);
			AddAnimationInfo("bang", 30, "effect_02_", 4, false, false);
			break;
		case "blueball":
			m_ShadowAnimationMangerObj.SetActive(false);
			m_ObjectType = OBJECTTYPE.BLUEBALL;			
			m_UISpriteAnimation.enabled = true;
			AddAnimationInfo("idle", 30, "effect_03_", 4, true, false);
			AddAnimationInfo("bang", 30, "effect_coin_", 4, false, false);
			break;
		case "healball":
			m_ShadowAnimationMangerObj.SetActive(false);
			m_ObjectType = OBJECTTYPE.HEALBALL;
			m_UISpriteAnimation.enabled = true;
			AddAnimationInfo("idle", 30, "BossInvisible", 4, true, false);
			AddAnimationInfo("bang", 30, "effect_coin_00", 4, false, false);
			break;
		case "enemy":
			m_ShadowAnimationMangerObj.SetActive(true);
			m_ObjectType = OBJECTTYPE.ENEMY;
			AddTargetFlag(OBJECTTYPE.PLAYER | OBJECTTYPE.SLOWPOINT | OBJECTTYPE.GOAL | OBJECTTYPE.PLAYERCASTLE);
			AddSpecificFlag(SPECIFICTYPE.AUTO_SEARCH_TARGET | SPECIFICTYPE.AUTO_ATTACK | SPECIFICTYPE.MOVE);
			m_UISpriteAnimation.enabled = true;
			m_SmoothTransformConstraint.enabled = true;
			
			SetCharAnimation();
			break;
		case "goal":
			m_ObjectType = OBJECTTYPE.GOAL;
			AddAnimationInfo("idle", 0, "finish_01", 1, true, false);
			break;
		case "nooverlapableobj":
			m_ObjectType = OBJECTTYPE.NOOVERLAPABLEOBJ;
			// Marks its tile as a static obstacle unless the file is "map_upstair". This reads
			// m_CurMapPosition, which Init sets before calling ImageSetUp; Update_DELETE clears
			// the obstacle again.
			ObjTable CurObjTable = Main.m_GameTableManager.Find_OBJ_Table("nooverlapableobj", _Type);
			if (CurObjTable != null)
			{			
				if (CurObjTable.m_FileName != "map_upstair")
					Main.m_Grid_Manager.SetObstacle(ObstacleType.StaticObstacle, m_CurMapPosition, true);
				bool _Loop = false;
				// Table integers map to booleans: only 1 turns looping or reversing on.
				if (CurObjTable.m_Loop == 1)
					_Loop = true;
				bool _Reverse = false;
				if (CurObjTable.m_Reverse == 1)
					_Reverse = true;			
				
				AddAnimationInfo("idle", CurObjTable.m_AniFrameRate, CurObjTable.m_FileName, CurObjTable.m_Depth, _Loop, _Reverse);
			}
			break;
		case "tile":
			m_ObjectType = OBJECTTYPE.TILE;
			ObjTable CurTile = Main.m_GameTableManager.Find_OBJ_Table("tile", _Type);
			if (CurTile != null)
			{
				bool _TileLoop = false;
				if (CurTile.m_Loop == 1)
					_TileLoop = true;
				bool _TileReverse = false;
				if (CurTile.m_Reverse == 1)
					_TileReverse = true;
				
				AddAnimationInfo("idle", CurTile.m_AniFrameRate, CurTile.m_FileName, CurTile.m_Depth, _TileLoop, _TileReverse);
			}
			break;
		case "edittile":
			m_ObjectType = OBJECTTYPE.EDITTILE;
			m_BtnObj.SetActive(true);
			m_DetectOnHoverMousePressed.enabled = true;
			
			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 0, "edittile", -1, true, false);
				break;
			}
			break;
		case "touchpad":
			m_ObjectType = OBJECTTYPE.TOUCHPAD;
			m_BtnObj.SetActive(true);
			
			// Touch pads keep their button but hide the sprite.
			m_Sprite.gameObject.SetActive(false);

			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 0, "edittile", -1, true, false);
				break;
			}
			break;
		case "bomb":
			m_ShadowAnimationMangerObj.SetActive(true);
			m_ObjectType = OBJECTTYPE.BOMB;
			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 00, "item_03", 3, true, false);
				AddAnimationInfo("active", 00, "item_03", 3, true, false);
				AddAnimationInfo("bang", 10, "ingame_eff_attack2_", 3, false, false);
				break;
			}
			break;
#endregion Character
		case "mine":
			m_ShadowAnimationMangerObj.SetActive(false);
			m_ObjectType = OBJECTTYPE.MINE;
			m_BtnObj.SetActive(true);
			m_SmoothTransformConstraint.enabled = true;
			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 00, "GoldMine", 3, false, false);
				break;
			}
			break;
		case "emptytower":
			m_ObjectType = OBJECTTYPE.EMPTYTOWER;
			m_BtnObj.SetActive(true);			
			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 0, "emptytower", 3, false, false);
				break;
			}
			break;
		case "playercastle":
			m_ObjectType = OBJECTTYPE.PLAYERCASTLE;
			SetWeaponType(WEAPONTYPE.ARROW);
			AddSpecificFlag(SPECIFICTYPE.PLAYER_RESPAWN);
			
			SetWeaponType(WEAPONTYPE.ARROW);
			m_SmoothTransformConstraint.enabled = true;
			
			m_LevelLabel.gameObject.SetActive(true);
			if (m_isEditList == false)
			{
				// Only live objects register; editor copies stay unknown to the battle manager.
				Main.m_BattleManager.SetPlayerCastle(this);
			}
			
			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 0, "map_downstair", 2, true, false);
				break;
			}
			break;
		case "enemycastle":
			m_ObjectType = OBJECTTYPE.ENEMYCASTLE;
			AddSpecificFlag(SPECIFICTYPE.ENEMY_RESPAWN);
			m_SmoothTransformConstraint.enabled = true;
			m_LevelLabel.gameObject.SetActive(true);
			if (m_isEditList == false)
			{
				Main.m_BattleManager.SetEnemyCastle(this);
			}
			switch(_Type)
			{
			case 0:
				m_UISpriteAnimation.enabled = true;
				AddAnimationInfo("idle", 18, "crystal_", 3, true, false);
				break;
			}
			// Adds the crystal background effect under m_EffectRoot.
			GameObject obj = NGUITools.AddChild(m_EffectRoot, m_EnemyCrystalBackEffect);
			break;
#region Tower
		case "lasertower":
			m_ObjectType = OBJECTTYPE.LASERTOWER;
			m_BtnObj.SetActive(true);
			AddTargetFlag(OBJECTTYPE.ENEMY);
			AddSpecificFlag(SPECIFICTYPE.AUTO_SEARCH_TARGET | SPECIFICTYPE.MOVE);
			m_SmoothTransformConstraint.enabled = true;
			// Subtypes 0 to 3 choose the laser kind and share one image.
			switch(_Type)
			{
			case 0:
				SetWeaponType(WEAPONTYPE.ATTACK_LASER);
				AddAnimationInfo("idle", 0, "obj_enemy_towel_01", 3, true, false);
				break;
			case 1:
				SetWeaponType(WEAPONTYPE.SLOW_LASER);
				AddAnimationInfo("idle", 0, "obj_enemy_towel_01", 3, true, false);
				break;
			case 2:
				SetWeaponType(WEAPONTYPE.TRANSFORM_LASER);
				AddAnimationInfo("idle", 0, "obj_enemy_towel_01", 3, true, false);
				break;
			case 3:
				SetWeaponType(WEAPONTYPE.INCREASE_DAMAGE_LASER);
				AddAnimationInfo("idle", 0, "obj_enemy_towel_01", 3, true, false);
				break;			
			}
			break;
		case "playertower":
			m_ObjectType = OBJECTTYPE.PLAYERTOWER;
			m_SmoothTransformConstraint.enabled = true;
			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 0, "obj_Enemy_towel_01", 3, true, false);
				break;
			}
			break;
		case "enemytower":
			m_ObjectType = OBJECTTYPE.ENEMYTOWER;
			AddSpecificFlag(SPECIFICTYPE.ENEMY_RESPAWN);
			SetWeaponType(WEAPONTYPE.ARROW);
			m_BtnObj.SetActive(true);
			m_SmoothTransformConstraint.enabled = true;
			switch(_Type)
			{
			case 0:
				AddAnimationInfo("idle", 0, "obj_User_towel_01", 3, true, false);
				break;
			}
			break;
#endregion Tower
		}
		

		// Shared tail: every type string ends by starting "idle", which needs the clip list built
		// above.
		m_AnimationMangerObj.SetActive(true);
		gameObject.name = _ObjType;
		SetAnimation("idle");
	}
	
	/// <summary>
	/// Order matters: it stores type and level, binds the fire system, queues GOIMMEDIATE unless
	/// editing, then runs ImageSetUp, which reads m_ObjectTypeString, m_Type and m_CurMapPosition.
	/// SetCharStatInfo follows only when a map file is loaded, and scale comes last because it
	/// depends on the boss flag. Call it after Enable.
	/// </summary>
	public void Init(bool _Edit, string _ObjType, int _Type, int _nX = 0, int _nY = 0, int _Level = 1)
	{
		// Random offset added to every walk position: x in [−15, 15] and y in [0, 30]. Units on
		// the same tile therefore stand apart, and each unit keeps its own offset for its whole
		// walk.
		m_RandomPosForMove.x = Random.Range(-15f, 15f);
		m_RandomPosForMove.y = Random.Range(0f , 30f);
		m_RandomPosForMove.z = 0;
		XY_INT_POSITION StartPos = new XY_INT_POSITION(_nX, _nY);
				
		m_StartOrder = new OrderStruct();
		m_StartOrder.m_Order = OBJECTSTATE.IDLE;
		m_StartOrder.m_TargetPos = StartPos;

		m_ObjectTypeString = _ObjType;
		m_Type = _Type;

		m_CharStatInfo.m_CurLevel = _Level;

		m_FireSystem.Init(this);
		
		m_UISpriteAnimation.enabled = false;
		
		m_CurMapPosition = StartPos;
		m_CurOrderListIndex = 0;
		// Editor objects stay in their current state; live ones enter GOIMMEDIATE, which moves
		// them onto the tile on the first tick and goes to IDLE on the next.
		if (_Edit == false)
		{
			SetState(OBJECTSTATE.GOIMMEDIATE);
		}
		
		 ImageSetUp(_ObjType, _Type);
		
		MapFile Map = Main.m_MapManager.GetCurMapFile();
		
		// Without a loaded map, the stats stay as Enable left them.
		if (Map != null)
		{
			SetCharStatInfo();
		}

		if (m_isEditList == false)
			m_UpdateEnable = true;
		
		m_Sprite.gameObject.transform.localScale = new Vector3(1,1,0);
		// Characters are drawn at 0.8 for bosses or 0.9 otherwise; all other kinds keep 1.
		if (m_ObjectType == OBJECTTYPE.PLAYER || m_ObjectType == OBJECTTYPE.ENEMY)
		{
			if (m_CharStatInfo.m_isBoss)
				m_Sprite.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0);
			else
				m_Sprite.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0);
		}
		// Projectiles are drawn at half size, which overrides the scale set above.
		if (_ObjType == "arrow" || _ObjType == "fireball" || _ObjType == "blueball" 
			|| _ObjType == "healball" || _ObjType == "swordtrace" || _ObjType == "bossinvisible")
		{
			m_Sprite.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0);
		}				
	}
	/// <summary>
	/// Current HP as a fraction of max; the values are floats, so 45 of 60 gives 0.75.
	/// </summary>
	public void UpdateHPBar()
	{
		m_HPBar.sliderValue = m_CharStatInfo.m_CurHP / m_CharStatInfo.m_MaxHP;
	}
	public void UpdateExpBar()
	{
		m_ExpBar.sliderValue = m_CharStatInfo.m_Exp / m_CharStatInfo.m_MaxExp;
	}

	/// <summary>
	/// Heals up to max HP. Unlike AddHeal, it does not check whether the object is dead.
	/// </summary>
	public void AddHP(float _Heal)
	{
		m_CharStatInfo.m_CurHP += _Heal;
		if (m_CharStatInfo.m_CurHP > m_CharStatInfo.m_MaxHP)
			m_CharStatInfo.m_CurHP = m_CharStatInfo.m_MaxHP;
		UpdateHPBar();
	}

	// 경험치 획득, 레벨업
	public void AddExp(float _GetExp)
	{		
		// A gain that reaches the literal 100 resets exp to 0, dropping any surplus, and raises
		// the level up to a cap of 5; stats and clips are then rebuilt for the new level. For
		// example, 90 + 30 gives the next level with 0 exp. SetCharStatInfo refills HP, so
		// non-players get their old HP back while players keep the refill.
		m_ExpBar.gameObject.SetActive(true);
		m_CharStatInfo.m_Exp += _GetExp;
		if (m_CharStatInfo.m_Exp >= 100)
		{
			m_CharStatInfo.m_Exp = 0;			
			
			m_CharStatInfo.m_CurLevel++;
			if(m_CharStatInfo.m_CurLevel > 5)
				m_CharStatInfo.m_CurLevel = 5;
			m_LevelLabel.text = string.Format("Lv.{0}", m_CharStatInfo.m_CurLevel);
			float CurHP = m_CharStatInfo.m_CurHP;
			SetCharStatInfo();
			SetCharAnimation();
			if (m_ObjectType != OBJECTTYPE.PLAYER)
			{
				m_CharStatInfo.m_CurHP = CurHP;
			}
		}
		UpdateExpBar();
	}

	/// <summary>
	/// Ignored once the target is dead, so healing cannot bring it back. Otherwise it adds HP up to
	/// max and refreshes the bar.
	/// </summary>
	public void AddHeal(InMapObject _Master, float _Heal)
	{
		if (isDie() == true)
			return;

		m_CharStatInfo.m_CurHP += _Heal;
		if (m_CharStatInfo.m_CurHP > m_CharStatInfo.m_MaxHP)
			m_CharStatInfo.m_CurHP = m_CharStatInfo.m_MaxHP;
		UpdateHPBar();
	}

	/// <summary>
	/// 100 gold for a boss enemy, 20 for a normal enemy and 0 for any other kind.
	/// </summary>
	private int GetMonsterKilledGoldCnt()
	{
		int GoldCnt = 0;
		switch (m_ObjectType)
		{
		case OBJECTTYPE.ENEMY:
			if (m_CharStatInfo.m_isBoss)
			{
				GoldCnt = 100;
			}
			else
			{
				GoldCnt = 20;
			}

			break;
		}
		return GoldCnt;
	}

	/// <summary>
	/// Damage with no source, so no damage number is shown and mines get no special handling. It
	/// returns at once if the object is already dead.
	/// </summary>
	public void AddDamage(float _Damage)
	{
		if(isDie() == true)
			return;
	
		m_CharStatInfo.m_CurHP -= _Damage;
		SetBright(true);
		m_HPBar.gameObject.SetActive(true);

		if (m_CharStatInfo.m_CurHP <= 0)
		{
			// Entering DELETE first makes isDie true, so any later hit returns early.
			SetState(OBJECTSTATE.DELETE);			
			m_CharStatInfo.m_CurHP = 0;
			if (m_ObjectType == OBJECTTYPE.PLAYERCASTLE)
			{
				Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
			}

			if (m_ObjectType == OBJECTTYPE.ENEMYCASTLE)
			{
				GameObject FireInstance = NGUITools.AddChild(m_EffectRoot, Main.m_EffectLink.m_ExplotionEnemyBaseEffect);
				m_Sprite.gameObject.SetActive(false);
			}
		}		
		UpdateHPBar();
	}

	/// <summary>
	/// Damage from a source. A type-0 player may dodge through its equipped accessory, every hit
	/// starts a flash, and player or enemy sources show a damage number. At zero HP a mine refills
	/// and gives the attacker one jewel instead of dying; other kinds die as in the overload
	/// without a source.
	/// </summary>
	public void AddDamage(InMapObject _Master, float _Damage, bool _isCritical) 
	{
		if(isDie() == true)
			return;

		if (m_ObjectType == OBJECTTYPE.PLAYER)
		{
			if (m_ObjectType == OBJECTTYPE.PLAYER)
			{
				if (m_Type == 0)
				{
					WeaponItem CurEquipWeaponItem = Main.m_UserData.m_UserEquipmentSlot.GetSettingWeaponItem((ARMYTYPE)m_Type, EquipSlotType.ACCESSORY);
					if (CurEquipWeaponItem != null)
					{
						float RealPersent = CurEquipWeaponItem.m_MultipleAddValue;
						// Roll in [0, 100000) compared directly with the accessory value, so a
						// value of 5000 dodges 5% of hits.
						int RandomValue = Random.Range(0, 100000);
						if (RandomValue < RealPersent)
						{
							_Damage = 0;
						}
					}
				}
			}
		}

		
		m_CharStatInfo.m_CurHP -= _Damage;
		SetBright(true);

		if (_Master.m_ObjectType == OBJECTTYPE.PLAYER)
		{
			Vector3 DamageNumPos = gameObject.transform.localPosition;
			// The damage number appears 10 units nearer the camera and 100 above the object; style
			// 0 is used for player hits and 1 for enemy hits.
			DamageNumPos.z -= 10;
			DamageNumPos.y += 100;
			Main.m_DamageNumManager.CreateDamageNum((int)_Damage, DamageNumPos, 0, _isCritical);		
			// An attacker of type 4 also spawns m_BombermanExplotionEffect on the target.
			if (_Master.m_Type == 4)
			{
				GameObject FireInstance = NGUITools.AddChild(m_EffectRoot, m_BombermanExplotionEffect);
			}
		}

		if (_Master.m_ObjectType == OBJECTTYPE.ENEMY)
		{
			Vector3 DamageNumPos = gameObject.transform.localPosition;
			DamageNumPos.z -= 10;
			DamageNumPos.y += 100;
			Main.m_DamageNumManager.CreateDamageNum((int)_Damage, DamageNumPos, 1, _isCritical);
		}
		m_HPBar.gameObject.SetActive(true);

		if (m_CharStatInfo.m_CurHP <= 0)
		{
			// The mine's HP refills and the attacker goes back to IDLE, so a unit can keep mining
			// the same mine.
			if (m_ObjectType == OBJECTTYPE.MINE)
			{
				_Master.GetResource(RESOURCETYPE.JEWEL, 1);
				m_CharStatInfo.m_CurHP = m_CharStatInfo.m_MaxHP;
				_Master.SetState(OBJECTSTATE.IDLE);
				return;
			}
			SetState(OBJECTSTATE.DELETE);			
			m_CharStatInfo.m_CurHP = 0;
			if (m_ObjectType == OBJECTTYPE.PLAYERCASTLE)
			{
				Main.m_Stage.SetState(GAMEROOMSTATE.GAMEOVER);
			}

			if (m_ObjectType == OBJECTTYPE.ENEMYCASTLE)
			{
				GameObject FireInstance = NGUITools.AddChild(m_EffectRoot, Main.m_EffectLink.m_ExplotionEnemyBaseEffect);
				m_Sprite.gameObject.SetActive(false);
			}
		}		
		UpdateHPBar();		
	}

	private void SetLastMoveTime()
	{
		m_LastMoveTime = Time.time;
	}

	/// <summary>
	/// Lets an enemy move at most once per second: true means wait. Once more than a second has
	/// passed, it restarts the clock and returns false. Other kinds never wait.
	/// </summary>
	public bool ExistMoveDelay()
	{
		if (m_ObjectType == OBJECTTYPE.ENEMY)
		{
			if (Time.time - m_LastMoveTime > 1.0)
			{
				SetLastMoveTime();
				return false;
			}			
			return true;
		}
		return false;
	}

	# region MoveTo
	/// <summary>
	/// The tile a GOWALK or ATTACK_MOVE step aims for; Update_ATTACK_MOVE overwrites it with the
	/// target's tile on every tick.
	/// </summary>
	public void SetTargetPos(XY_INT_POSITION _TargetPos)
	{
		m_TargetPosXY = _TargetPos;
	}
	public void SetNextMovePos(XY_INT_POSITION _NextMovePos)
	{
		m_NextMoveMapPos = _NextMovePos;
	}

	public void SetTargetObj(InMapObject _TargetObj)
	{
		m_TargetObj = _TargetObj;
	}
	
	
	#endregion MoveTo

	#region StateFunction	
	/// <summary>
	/// Resets m_StateLoop and m_StateTime even when the state is entered again, so the handler's
	/// entry block runs again.
	/// </summary>
	public void SetState(OBJECTSTATE _State)
	{
		m_CurState = _State;
		m_StateLoop = false;
		m_StateTime = 0;
		m_ObjectState = _State;
	}
	#endregion StateFunction
	

	

	/// <summary>
	/// Registers the sprite set with the animator only once for each combination of type string,
	/// type, name and prefix, then appends a descriptor. m_AniList.Find returns the first match, so
	/// if a name is added twice the first entry stays in force.
	/// </summary>
	public void AddAnimationInfo(string _AniName, int _FrameRate, string _NamePreFix, int _Depth, bool _Loop, bool _Reverse)
	{

		if (m_UISpriteAnimation.FindSpriteCollectionList(m_ObjectTypeString, m_Type, _AniName, _NamePreFix) == null)
		{
			m_UISpriteAnimation.AddCharSpriteAniSet(m_ObjectTypeString, m_Type, _AniName, _NamePreFix);
		}

		AnimationInfo TempAniInfo = new AnimationInfo();
		TempAniInfo.m_AniName = _AniName;
		TempAniInfo.m_FrameRate = _FrameRate;
		TempAniInfo.m_NamePreFix = _NamePreFix;
		TempAniInfo.m_Depth = _Depth;
		TempAniInfo.m_Loop = _Loop;
		TempAniInfo.m_Reverse = _Reverse;	
		m_AniList.Add(TempAniInfo);
	}

#region InmapObjectCtrl
	/// <summary>
	/// Scans every stage object. The tile is free unless another NOOVERLAPABLEOBJ stands on it;
	/// units and other kinds do not block.
	/// </summary>
	public bool PreCheckTileForMove(XY_INT_POSITION _int_XY_Pos)
	{
		for (int i = 0; i < Main.m_Stage.m_InMapObjects.Count; i++)
		{
			InMapObject CurInMapObject = Main.m_Stage.m_InMapObjects[i];
			if (CurInMapObject.m_CurMapPosition != _int_XY_Pos)
				continue;
			if (CurInMapObject == this)
				continue;
			switch (CurInMapObject.m_ObjectType)
			{
			case OBJECTTYPE.NOOVERLAPABLEOBJ:
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Dead when in DELETE or at zero HP or below. Both checks matter: a type-4 player enters
	/// DELETE without losing HP, and a mine can reach zero HP without entering DELETE.
	/// </summary>
	public bool isDie()
	{
		if (m_CurState == OBJECTSTATE.DELETE)
			return true;
		if (m_CharStatInfo.m_CurHP <= 0)
			return true;
		return false;
	}

	/// <summary>
	/// Applies the effect of meeting _TargetObj, chosen by the pair of kinds. A bomb damages
	/// enemies by distance, a player carrying a resource cashes it in at the player castle, and a
	/// player reaching a heal point refills its HP. Distance and effect length are read only in the
	/// bomb-versus-enemy case.
	/// </summary>
	private void Relationship(InMapObject _TargetObj, float _fDistance = 0, float _EffectLength = 0)
	{
		switch (_TargetObj.m_ObjectType)
		{
		case OBJECTTYPE.PLAYER:
			if (m_ObjectType == OBJECTTYPE.ENEMY || m_ObjectType == OBJECTTYPE.BOMB)
				return;
			break;
		case OBJECTTYPE.ENEMY:
			if (m_ObjectType == OBJECTTYPE.PLAYER)
				return;
			if (m_ObjectType == OBJECTTYPE.BOMB)
			{
				if (_TargetObj.isDie())
					break;
				print("fDistance = " + _fDistance);
				// Damage is (length − distance) / 5: an effect length of 100 at distance 40 gives
				// 12, falling to 0 at the edge.
				_TargetObj.AddDamage(this, _EffectLength / 5 - _fDistance / 5, false);
			}
			break;
		case OBJECTTYPE.PLAYERCASTLE:
			if (m_ObjectType == OBJECTTYPE.PLAYER)
			{
				if (m_ResourceCnt > 0)
				{
					m_ResourceSprite.gameObject.SetActive(false);
					m_ResourceCnt = 0;
					// Gold is 3 plus the floor, so floor 7 gives 10, added to both the displayed
					// and the real in-game totals.
					int AddGold = 3 + Main.m_Stage.m_CurSST.m_Floor * 1;
					Main.m_UserData.AddImageGold(AddGold);
					Main.m_UserData.AddInGameRealGold(AddGold);
				}
				break;
			}
			break;
		case OBJECTTYPE.JEELY:
			if (m_ObjectType == OBJECTTYPE.PLAYER)
			{
				SetState(OBJECTSTATE.DELETE);
				break;
			}
			break;
		case OBJECTTYPE.COIN:
			if (m_ObjectType == OBJECTTYPE.PLAYER)
			{
				SetState(OBJECTSTATE.DELETE);
				AddHP(2);
				break;
			}
			break;
		case OBJECTTYPE.MAINDOOR:
			if (m_ObjectType == OBJECTTYPE.PLAYER)
			{
				break;
			}
			break;
		case OBJECTTYPE.BOMB:
			if (m_ObjectType == OBJECTTYPE.PLAYER || m_ObjectType == OBJECTTYPE.BOMB)
			{
				SetState(OBJECTSTATE.EXPLOSION);
			}
			break;
		case OBJECTTYPE.HEALPOINT:
			if (m_ObjectType == OBJECTTYPE.PLAYER)
			{
				m_CharStatInfo.m_CurHP = m_CharStatInfo.m_MaxHP;
				UpdateHPBar();
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Area check: each other object whose local position lies within _EffectLength of the tile
	/// centre gets Relationship with its distance. A tile outside the grid matches nothing.
	/// </summary>
	public void CheckTileInTileObj(XY_INT_POSITION _Pos, float _EffectLength)
	{
		for (int i = 0; i < Main.m_Stage.m_InMapObjects.Count; i++)
		{
			if (Main.m_Stage.m_InMapObjects[i] == this)
				continue;

			// 그리드 밖인지 체크
			if (!Main.m_Grid_Manager.CheckBoundary(_Pos))
				continue;

			// Distance is measured in local space between the tile centre and the object's
			// position, so the random walk offsets count.
			float fDistance = (Main.m_Grid_Manager.m_GridInfo[_Pos.nX, _Pos.nY].m_LocalCenterPos - Main.m_Stage.m_InMapObjects[i].gameObject.transform.localPosition).magnitude;

			if (fDistance <= _EffectLength)
			{
				Relationship(Main.m_Stage.m_InMapObjects[i], fDistance, _EffectLength);
			}
		}
	}

	/// <summary>
	/// Exact-tile check used when a walk step ends: Relationship runs for each other object whose
	/// map position equals the tile.
	/// </summary>
	private void CheckTile(XY_INT_POSITION _int_XY_Pos)
	{
		for (int i = 0; i < Main.m_Stage.m_InMapObjects.Count; i++)
		{
			InMapObject CurInMapObject = Main.m_Stage.m_InMapObjects[i];
			if (CurInMapObject.m_CurMapPosition != _int_XY_Pos)
				continue;

			if (CurInMapObject == this)
				continue;

			Relationship(CurInMapObject);
		}
	}
#endregion InmapObjectCtrl

#region KeyState_Function
	/// <summary>
	/// Only for the unit marked as the controlled character. Each held arrow key asks Go for a
	/// one-tile move.
	/// </summary>
	private void GetKeyState()
	{
		if (m_isControlChar == false)
			return;


		if (Input.GetKey(KeyCode.UpArrow))
				Go(GODIRECTION.UP);
		if (Input.GetKey(KeyCode.DownArrow))
				Go(GODIRECTION.DOWN);
		if (Input.GetKey(KeyCode.LeftArrow))
				Go(GODIRECTION.LEFT);			
		if (Input.GetKey(KeyCode.RightArrow))
				Go(GODIRECTION.RIGHT);		
	}

	private void Go(GODIRECTION _Dir)
	{
		// Input is ignored unless the unit is idle, so a step must finish before the next one
		// starts. UP lowers nY and DOWN raises it.
		if (m_ObjectState == OBJECTSTATE.IDLE)
		{
			XY_INT_POSITION TargetPos = m_CurMapPosition;
			switch(_Dir)
			{
				case GODIRECTION.LEFT:
					TargetPos.nX--;
					break;
				case GODIRECTION.RIGHT:
					TargetPos.nX++;
					break;
				case GODIRECTION.UP:
					TargetPos.nY--;
					break;
				case GODIRECTION.DOWN:
					TargetPos.nY++;
					break;					
			}
			
			if (PreCheckTileForMove(TargetPos))
			{
				SetTargetPos(TargetPos);
				SetState(OBJECTSTATE.GOWALK);
			}
		}
	}
#endregion KeyState_Function	

	/// <summary>
	/// Later checks override earlier ones, so a horizontal difference wins: moving from (2,2) to
	/// (3,1) gives RIGHT. Equal positions give LEFT, and a start nY greater than the target's gives
	/// DOWN.
	/// </summary>
	public DIRENUM GetDirEnum(XY_INT_POSITION _CurPos, XY_INT_POSITION _TargetPos)
	{
		DIRENUM ResultDir = DIRENUM.LEFT;
		
		if (_CurPos.nY > _TargetPos.nY)		//Down
			ResultDir = DIRENUM.DOWN;
		if (_CurPos.nY < _TargetPos.nY)		//Up
			ResultDir = DIRENUM.UP;
		
		if (_CurPos.nX > _TargetPos.nX)		//Left
			ResultDir = DIRENUM.LEFT;
		
		if (_CurPos.nX< _TargetPos.nX)		//Right
			ResultDir = DIRENUM.RIGHT;
		return ResultDir;
	}


	/// <summary>
	/// Counts in-grid neighbour tiles blocked by an obstacle and returns true only when all four
	/// are blocked. A unit on the grid edge has fewer than four in-grid neighbours, so it never
	/// counts as stuck.
	/// </summary>
	private bool iamStuck()
	{
		int BlockedCnt = 0;
		XY_INT_POSITION CurPos = new XY_INT_POSITION(m_CurMapPosition.nX - 1, m_CurMapPosition.nY);
		if (Main.m_Grid_Manager.CheckBoundary(CurPos))
		{
			if(!PreCheckTileForMove(CurPos))	BlockedCnt++;
		}
		CurPos = new XY_INT_POSITION(m_CurMapPosition.nX + 1, m_CurMapPosition.nY);
		if (Main.m_Grid_Manager.CheckBoundary(CurPos))
		{
			if(!PreCheckTileForMove(CurPos))	BlockedCnt++;
		}
		CurPos = new XY_INT_POSITION(m_CurMapPosition.nX, m_CurMapPosition.nY + 1);
		if (Main.m_Grid_Manager.CheckBoundary(CurPos))
		{
			if(!PreCheckTileForMove(CurPos))	BlockedCnt++;
		}
		CurPos = new XY_INT_POSITION(m_CurMapPosition.nX, m_CurMapPosition.nY - 1);
		if (Main.m_Grid_Manager.CheckBoundary(CurPos))
		{
			if(!PreCheckTileForMove(CurPos))	BlockedCnt++;
		}

		if (BlockedCnt >= 4)
			return true;
		return false;
	}

	/// <summary>
	/// Timed wave spawner. Once the phase delay passes, a wave opens and a random player of type 0,
	/// 1 or 2 spawns at this tile every 0.5 seconds. After m_PlayerRespawnMaxCnt spawns the wave
	/// closes and the delay restarts. Waves past 4 spawn nothing but still count toward closing.
	/// </summary>
	private void PlayerCastleProcess()
	{
		if (Time.time - m_LastPlayerRespawnPhaseTime > m_PlayerRespawnPhaseDeleyTime)
		{
			m_PlayerWaveOn = true;
		}

		if (Time.time - m_PlayerRespawnTime > 0.5f && m_PlayerWaveOn == true)
		{
			m_PlayerRespawnTime = Time.time;
			switch(m_PlayerWaveCnt)
			{
			case 0 :
			case 1 :
			case 2 :
			case 3 :
			case 4 :
				m_PlayerRespawnMaxCnt = 4;
				Main.m_Stage.ADDIngameObject("player", Random.Range(0, 3), m_CurMapPosition.nX, m_CurMapPosition.nY);
				m_PlayerRespawnPhaseDeleyTime = 24;
				break;
			}
			m_PlayerRespawnCnt++;	
			if (m_PlayerRespawnCnt >= m_PlayerRespawnMaxCnt)
			{
				m_PlayerWaveCnt ++;
				m_PlayerRespawnCnt = 0;
				m_LastPlayerRespawnPhaseTime = Time.time;		
				m_PlayerWaveOn = false;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	

#region Update-State
	/// <summary>
	/// Chooses the next state from the flags on each tick while the stage plays. Each SetState
	/// overrides the one before, so the last match wins: ENEMY_RESPAWN over PLAYER_RESPAWN over
	/// ATTACK_MOVE (which needs MOVE and a target) over SEARCH_TARGET.
	/// </summary>
	private void Update_IDLE()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			m_IdleTime = 0;
			m_LastCheckIdleTime = Time.time;
			m_LastFollowTargetUpdateTime = Time.time;			
		}
		// Entry bookkeeping runs even when the stage is not playing; the object then stays in
		// IDLE.
		if (Main.m_Stage.isPlay() == false)
		return;
		// A unit carrying a resource first targets the player castle, unless it already stands on
		// the castle's tile.
		if (m_ResourceCnt > 0)
		{
			InMapObject PlayerCastle = Main.m_Stage.FindObj(OBJECTTYPE.PLAYERCASTLE, -1);
			if (PlayerCastle != null && PlayerCastle.m_CurMapPosition != this.m_CurMapPosition)
				this.m_TargetObj = PlayerCastle;
		}						
		if ((m_SpecificType & SPECIFICTYPE.AUTO_SEARCH_TARGET) != 0)
		{
			SetState(OBJECTSTATE.SEARCH_TARGET);
		}

		if ((m_SpecificType & SPECIFICTYPE.MOVE) != 0 && m_TargetObj != null)
		{
			SetState(OBJECTSTATE.ATTACK_MOVE);
		}

		if((m_SpecificType & SPECIFICTYPE.PLAYER_RESPAWN) != 0)
		{
			SetState(OBJECTSTATE.PLAYER_RESPAWN);
		}

		if((m_SpecificType & SPECIFICTYPE.ENEMY_RESPAWN) != 0)
		{
			SetState(OBJECTSTATE.ENEMY_RESPAWN);
		}

		switch (m_ObjectType)
		{
		case OBJECTTYPE.ENEMYCASTLE:
			break;
		case OBJECTTYPE.ENEMY:
			break;
		case OBJECTTYPE.PLAYER:
			break;
		}
	}
	/// <summary>
	/// Moves the object onto its tile's position on the first tick and goes to IDLE on the next.
	/// </summary>
	private void Update_GOIMMEDIATE()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;			
			gameObject.transform.localPosition = Main.m_Grid_Manager.GetLocalPos(m_CurMapPosition);
		}
		else
		{
			SetState(OBJECTSTATE.IDLE);
		}
	}

	// 끝나야 지우기
	private void MoveCoinToGoldUIEndEvent()
	{
		// Called by name from iTween's onComplete, so renaming this method breaks the callback.
		m_EnemyMoveCoinPassEnd = true;
	}

	/// <summary>
	/// iTween moves the sprite to the gold counter's world position over 0.5 seconds after a delay
	/// of 1 second, or 3 for a boss, then calls MoveCoinToGoldUIEndEvent on this GameObject by
	/// name.
	/// </summary>
	private void MoveCoinToGoldUI()
	{			
		Vector3 TargetPos = Main.m_UserData.m_InGameGoldController.GetValueUIPos();
		Hashtable MoveHash = new Hashtable();
		
		MoveHash.Add("position", TargetPos);
		MoveHash.Add("easetype", iTween.EaseType.easeInQuart);
		MoveHash.Add("time", 0.5f);
		if (m_CharStatInfo.m_isBoss == true)
			MoveHash.Add("delay", 3.0f);
		else
			MoveHash.Add("delay", 1.0f);			
		
		MoveHash.Add("islocal", false);	
		MoveHash.Add("onComplete", "MoveCoinToGoldUIEndEvent");
		MoveHash.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(m_Sprite.gameObject, MoveHash);		
	}

	/// <summary>
	/// Outside PLAYING the object is removed at once. Otherwise the first tick runs death effects
	/// once, and later ticks keep the object until its minimum time passes: 1 second for players,
	/// enemy castles and enemies, and for bosses 10 seconds plus the reward reply. Any other kind
	/// is removed on the second tick. Removal clears the tile weight and any static obstacle.
	/// </summary>
	private void Update_DELETE()
	{
		// 메모리 풀이 생기기전까지 아예 지운다(상태 강제 종료)
		if (Main.m_Stage.GetState() != GAMEROOMSTATE.PLAYING)
		{
			// Immediate removal skips every death effect and reward.
			m_AnimationMangerObj.SetActive(false);
			m_ShadowAnimationMangerObj.SetActive(false);
			Main.m_Grid_Manager.SetWeight(m_CurMapPosition, 0.0f);

			if (m_ObjectType == OBJECTTYPE.NOOVERLAPABLEOBJ)
			{
				Main.m_Grid_Manager.SetObstacle(ObstacleType.StaticObstacle, m_CurMapPosition, false);
			}
			Main.m_Stage.DeleteObj(this);
			return;			
		}

		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			m_HPBar.gameObject.SetActive(false);
			// Units play their death clip and leave the unit counter.
			if (m_ObjectType == OBJECTTYPE.PLAYER || m_ObjectType == OBJECTTYPE.ENEMY)
			{
				SetAnimation("die");
				Main.m_MyBossHPAndSkillWindow.m_CurManCnt.DeleteUnit(m_ObjectType, this);

			}

			if (m_ObjectType == OBJECTTYPE.ENEMY)
			{				
				Main.m_QuestProcess.QuestRequirment_InGame_KillBoss(m_Type);
				GameObject die_1 = NGUITools.AddChild(m_EffectRoot, Main.m_EffectLink.m_InGameEnemyDieEffect);				
				
				if (m_CharStatInfo.m_isBoss && !Main.m_ChallengeManger.isChallengeMode())
				{
					m_EffectManager.CreateEffect(0);
				}
				// A challenge boss brings the next one; after the last, CreateNextBoss ends the stage.
				if (m_CharStatInfo.m_isBoss && Main.m_ChallengeManger.isChallengeMode())
					Main.m_ChallengeManger.CreateNextBoss();
				// The boss's drop: its reply lets the boss be removed and the stage result go out.
				if (m_CharStatInfo.m_isBoss)
					Main.m_PHPServerLayer.CoRtn_REQ_GetBossKillItem(Main.m_Stage.m_CurSST.m_Floor, m_UniqueIndex);
				// Type 47 asks for "die" again, after the call above for all units.
				if (m_Type == 47)
				{
					SetAnimation("die");
				}
			

				// Gold is shown as a drop and credited to the player straight away.
				int GoldCnt = GetMonsterKilledGoldCnt();

				Vector3 DisplayPos = gameObject.transform.localPosition;
				Main.m_EnemyDieDropItemManager.CreateEnemyDieDropItem(DropItemType.GOLD, GoldCnt, DisplayPos, -1);
				
				Main.m_UserData.AddInGameRealGold(GoldCnt);
				Main.m_UserData.m_InGameEnemyKillGold += GoldCnt;
				Main.m_SFXManager.PlaySound("money_break_3", false, 1.0f);

				Main.m_QuestProcess.QuestRequirment_InGame_DropQuestItem(DisplayPos);
			}
		}
		else
		{
			bool Delete = true;
			if (m_ObjectType == OBJECTTYPE.PLAYER)
			{
				if (m_StateTime < 1.0f)
					Delete = false;

				// A dying player floats up at 100 units per second during its one-second hold.
				Vector3 DieMove = m_Sprite.gameObject.transform.localPosition;
				DieMove.y += 100.0f * Time.deltaTime;
				m_Sprite.gameObject.transform.localPosition = DieMove;
			}

			if (m_ObjectType == OBJECTTYPE.ENEMYCASTLE)
			{
				if (m_StateTime < 1.0f)
					Delete = false;
			}

			if (m_ObjectType == OBJECTTYPE.ENEMY)
			{
				if (m_CharStatInfo.m_isBoss)
				{
					if (m_ReceiveBossRewardItem == false)
						Delete = false;
					if (m_StateTime < 10.0f) 
						Delete = false;
				}				
				if (m_StateTime < 1.0f) 
					Delete = false;
			}


			if (Delete)
			{
				m_AnimationMangerObj.SetActive(false);
				m_ShadowAnimationMangerObj.SetActive(false);
				Main.m_Grid_Manager.SetWeight(m_CurMapPosition, 0.0f);

				if (m_ObjectType == OBJECTTYPE.NOOVERLAPABLEOBJ)
				{
					Main.m_Grid_Manager.SetObstacle(ObstacleType.StaticObstacle, m_CurMapPosition, false);
				}

				if (m_ObjectType == OBJECTTYPE.ENEMYCASTLE)
				{
					// Stage clear is decided when the enemy castle is removed, and only if no
					// enemy is found at that moment.
					InMapObject FindObj = Main.m_Stage.FindObj(OBJECTTYPE.ENEMY, -1);
					if (FindObj == null)
					{
						Main.m_Stage.SetState(GAMEROOMSTATE.STAGECLEAR);
					}
				}

				Main.m_Stage.DeleteObj(this);
			}
		}
	}

	/// <summary>
	/// Plays "bang" on entry for bombs and projectiles, then waits until the animator stops before
	/// entering DELETE. The "bang" clips do not loop, so they end.
	/// </summary>
	private void Update_EXPLOSION()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			if (m_ObjectType == OBJECTTYPE.BOMB)
			{
				SetAnimation("bang");
			}			
			if (m_ObjectType == OBJECTTYPE.FIREBALL || m_ObjectType == OBJECTTYPE.BLUEBALL 
				|| m_ObjectType == OBJECTTYPE.HEALBALL || m_ObjectType == OBJECTTYPE.SWORDTRACE
				|| m_ObjectType == OBJECTTYPE.ARROW)
			{
				SetAnimation("bang");
			}
		}
		else
		{
			if (!m_UISpriteAnimation.isPlaying)
			{				
				SetState(OBJECTSTATE.DELETE);
			}			
		}
	}

	/// <summary>
	/// Units that move search within detect range and chase what they find; units that do not move
	/// search within attack range and fight in place. A mover that finds nothing shows idle but
	/// stays in SEARCH_TARGET and searches again next tick.
	/// </summary>
	private void Update_SEARCH_TARGET()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			m_IdleTime = 0;
		}				
		if ((m_SpecificType & SPECIFICTYPE.MOVE) != 0)
		{
			InMapObject	SearchObj = BattleManager.FindNearEnemy(this, m_CharStatInfo.m_DetectRange);
			if (SearchObj != null)
			{
				SetTargetObj(SearchObj);
				SetState(OBJECTSTATE.ATTACK_MOVE);
			}
			else
			{
				SetAnimation("idle");
			}
		}
		else
		{
			InMapObject	SearchObj = BattleManager.FindNearEnemy(this, m_CharStatInfo.m_AttackRange);			
			if (SearchObj != null)
			{
				SetTargetObj(SearchObj);
				SetState(OBJECTSTATE.FIGHTING);
			}
		}
	}

	/// <summary>
	/// Caches one path per goal. A new goal asks the grid manager for the first step and fills
	/// m_NextPosNodePosList; the same goal returns the next list entry and sticks on the last. With
	/// three cached nodes, later calls return entries 1, 2, 2 and so on.
	/// </summary>
	private XY_INT_POSITION GetNextNode(XY_INT_POSITION _Start, XY_INT_POSITION _Goal, GOALTYPE _GoalType)
	{
		XY_INT_POSITION result;
		result.nX = 0;
		result.nY = 0;
		if (m_LastGoalPos != _Goal)
		{
			m_LastGoalPos = _Goal;
			
			m_iNextPosNodeListIndicator = 0;
			result = Main.m_Grid_Manager.GetNextNode(_Start, _Goal, _GoalType, ref m_NextPosNodePosList);
		}
		else
		{
			m_iNextPosNodeListIndicator++;
			
			if(m_iNextPosNodeListIndicator >= m_NextPosNodePosList.Count)
				m_iNextPosNodeListIndicator = m_NextPosNodePosList.Count - 1;
			
			result = m_NextPosNodePosList[m_iNextPosNodeListIndicator];
		}
		return result;
	}

	/// <summary>
	/// Chases m_TargetObj one tile at a time. It goes back to IDLE when the target is gone, is a
	/// projectile, is dead, or its tile is reached. It switches to FIGHTING when an enemy is in
	/// attack range, unless carrying or retreating. Otherwise it asks GetNextNode for a step and
	/// hands it to GOWALK if the tile is free.
	/// </summary>
	private void Update_ATTACK_MOVE()
	{
		if (m_StateLoop == false)
		{			
			m_StateLoop = true;
			m_OldFollowTargetPos = new XY_INT_POSITION(-1, -1);
			m_LastFollowTargetUpdateTime = Time.time;
		}	
		
		if (m_TargetObj == null)
		{			
			SetState(OBJECTSTATE.IDLE);
			return;
		}

		if (m_ResourceCnt == 0 && m_Retreat == false)
		{
			InMapObject		SearchObj = BattleManager.FindNearEnemy(this, m_CharStatInfo.m_AttackRange);
			if (SearchObj != null)
			{
				SetTargetObj(SearchObj);
				SetState(OBJECTSTATE.FIGHTING);
				return;
			}
		}
		// While retreating, the target is the player castle; standing on the castle's tile ends
		// the retreat.
		if (m_Retreat == true)
		{
			InMapObject PlayerCastle = Main.m_Stage.FindObj(OBJECTTYPE.PLAYERCASTLE, -1);
			if (PlayerCastle != null)
				if (PlayerCastle.m_CurMapPosition != this.m_CurMapPosition)
					SetTargetObj(PlayerCastle);
				else
					m_Retreat = false;
		}
		
		if (m_TargetObj != null)
		{
			if (m_TargetObj.m_ObjectTypeString == "arrow" || m_TargetObj.m_ObjectTypeString == "fireball" 
				|| m_TargetObj.m_ObjectTypeString == "blueball" || m_TargetObj.m_ObjectTypeString == "healball"
				|| m_TargetObj.m_ObjectTypeString == "swordtrace")
			{
				SetTargetObj(null);
				SetState(OBJECTSTATE.IDLE);
				return;
			}
			
			if(m_TargetObj.isDie())
			{
				SetTargetObj(null);
				SetState(OBJECTSTATE.IDLE);
				return;
			}

			m_TargetPosXY = m_TargetObj.m_CurMapPosition;
		}
		
		// The query timer below limits how often the grid is asked for a step while the target is
		// elsewhere.
		if (m_TargetPosXY != m_CurMapPosition)
		{		
			if (Time.time - m_LastFollowTargetUpdateTime >= m_FollowTargetUpdateTime)
			{
				// Carries the overshoot past the delay forward: last 10.0, delay 0 and now 10.02
				// give a new last of 10.04.
				m_LastFollowTargetUpdateTime = Time.time + (Time.time - m_LastFollowTargetUpdateTime - m_FollowTargetUpdateTime);						
				
				XY_INT_POSITION CurAtackMoveTileXY = GetNextNode(m_CurMapPosition, m_TargetPosXY, GOALTYPE.ARRIVE);
				// The same next node as last time means no progress, so queries slow to one every
				// 3 seconds; any progress restores a query on every tick.
				if (CurAtackMoveTileXY == m_OldFollowTargetPos)
				{
					m_FollowTargetUpdateTime = 3.0f;
				}
				else
				{
					m_FollowTargetUpdateTime = 0;					
				}	
				m_OldFollowTargetPos = CurAtackMoveTileXY;
				m_FindPathCnt ++;

				if (CurAtackMoveTileXY != m_CurMapPosition)
				{
					if (PreCheckTileForMove(CurAtackMoveTileXY))
					{
						// A retreat lasts two free steps; the unit then fights an enemy in range
						// or drops its target.
						if (m_Retreat)
						{
							m_RetreatTileCnt++;
							if (m_RetreatTileCnt >= 2)
							{
								m_Retreat = false;
								InMapObject CurInMapObj = BattleManager.FindNearEnemy(this, m_CharStatInfo.m_AttackRange);
								if (CurInMapObj != null)
								{
									SetTargetObj(CurInMapObj);
									SetState(OBJECTSTATE.FIGHTING);
									return;
								}								
								SetTargetObj(null);
							}
						}
						SetNextMovePos(CurAtackMoveTileXY);
						SetState(OBJECTSTATE.GOWALK);

					}
				}		
			}

		}
		else
		{
			SetTargetObj(null);
			SetState(OBJECTSTATE.IDLE);
		}
	}
	
	/// <summary>
	/// Spawns once per second: the timer gains 1 each time it drops below zero, which keeps the
	/// average rate at one per second. Each spawn takes the first queued character onto this tile,
	/// and level 5 characters also give their army 5 exp. With an empty queue nothing spawns, and
	/// the second is still used up.
	/// </summary>
	private void Update_PLAYER_RESPAWN()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			m_IdleTime = 0;	
		}

		m_LeftRespawnTime -= Time.deltaTime;
		if (m_LeftRespawnTime < 0)
		{
			m_LeftRespawnTime ++;
		}
		else
		{
			return;
		}


		if (Main.m_StackingWindowManager.m_StackCharList.Count == 0)
			return;

		StackCharInfo Data = Main.m_StackingWindowManager.m_StackCharList[0];
		Main.m_Stage.ADDIngameObject("player", (int)Data.m_ArmyType, m_CurMapPosition.nX, m_CurMapPosition.nY, Data.m_Level);
		Main.m_StackingWindowManager.m_StackCharList.RemoveAt(0);
		if (Data.m_Level == 5)
		{
			Main.m_UserData.AddArmyExp((int)Data.m_ArmyType, 5);
		}
		
		// An enemy spawns at the enemy castle at level 2 with every spawned character: type 47 on
		// floors up to 10, otherwise a random type from the stage's monster list.
		int MonsterIndex = UnityEngine.Random.Range(0, Main.m_Stage.m_CurSST.m_MonsterTypeIndex.Length);
		int MonsterType = Main.m_Stage.m_CurSST.m_MonsterTypeIndex[MonsterIndex];

		InMapObject	EnemyCastle = Main.m_Stage.FindObj(OBJECTTYPE.ENEMYCASTLE, -1);
		if (EnemyCastle != null)
		{
			int CharInfo = Random.Range(0, 8);
			
			if (Main.m_Stage.m_CurSST.m_Floor <= 10)
			{
				Main.m_Stage.ADDIngameObject("enemy", 47, EnemyCastle.m_CurMapPosition.nX, EnemyCastle.m_CurMapPosition.nY, 2);
			}
			else
			{
				
				Main.m_Stage.ADDIngameObject("enemy", MonsterType, EnemyCastle.m_CurMapPosition.nX, EnemyCastle.m_CurMapPosition.nY, 2);				
			}
		}
	}

	private void Update_ENEMY_RESPAWN()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			m_IdleTime = 0;

			m_EnemyRespawn.SetRespawnEnemyData(Main.m_Stage.GetCurStageTable());
		}

		// Runs on every tick after entry, passing this tile as the spawn point.
		m_EnemyRespawn.EnemyRespawnUpdate(m_CurMapPosition);
	}

	private void Update_DISAPPEAR()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			m_AnimationMangerObj.SetActive(false);
			m_ShadowAnimationMangerObj.SetActive(false);			
		}
	}

	private void Update_HOVER()
	{
		if (m_StateLoop == false)
		{
			m_StateLoop = true;			
		}
	}

	/// <summary>
	/// On entry the unit faces the move direction, sets weight 0 on the current tile and 1 on the
	/// next, and starts its timers. Each tick it slides between the two tiles' positions plus its
	/// offset by the fraction elapsed / walking time, so with walking time 0.4 and 0.1 elapsed it
	/// is a quarter of the way there. On arrival it runs tile interactions, takes the new tile and
	/// goes to IDLE.
	/// </summary>
	private void Update_GOWALK()
	{		
		if (m_StateLoop == false)
		{
			m_StateLoop = true;
			m_OnceArrival = true;
			SetLastMoveTime();
			m_MovePassedTime = 0;
			switch(GetDirEnum(m_CurMapPosition, m_NextMoveMapPos))
			{
				case DIRENUM.UP:
					SetAnimation("walk_up");
					break;
				case DIRENUM.DOWN:
					SetAnimation("walk_down");
					break;
				case DIRENUM.LEFT:
					SetAnimation("walk_left");
					break;
				case DIRENUM.RIGHT:
					SetAnimation("walk_right");
					break;
			}
			
			Main.m_Grid_Manager.SetWeight(m_CurMapPosition, 0.0f);
			Main.m_Grid_Manager.SetWeight(m_NextMoveMapPos, 1.0f);
			m_LastCheckMovePassedTime = Time.time;
		}
		Vector3 NextMoveMapPosXY = Main.m_Grid_Manager.GetLocalPos(m_NextMoveMapPos) + m_RandomPosForMove;
		Vector3 CurMapPosXY = Main.m_Grid_Manager.GetLocalPos(m_CurMapPosition) + m_RandomPosForMove;
		gameObject.transform.localPosition = Vector3.Lerp(CurMapPosXY, NextMoveMapPosXY, m_MovePassedTime / m_CharStatInfo.m_WalkingTime);
		
		// Elapsed time comes from Time.time differences rather than deltaTime.
		m_MovePassedTime += Time.time - m_LastCheckMovePassedTime;
		m_LastCheckMovePassedTime = Time.time;

		if (m_MovePassedTime >= m_CharStatInfo.m_WalkingTime)
		{
			m_OnceArrival = false;			
			// Interactions are checked before m_CurMapPosition changes, against objects already on
			// the new tile.
			CheckTile(m_NextMoveMapPos);			
			m_CurMapPosition = m_NextMoveMapPos;
			m_isAliveFirstUpdatePass = true;
			SetState(OBJECTSTATE.IDLE);
		}		
	}

	private bool isHpMax()
	{
		if (m_CharStatInfo.m_CurHP >= m_CharStatInfo.m_MaxHP)
		{
			return true;	
		}
		return false;
	}

	/// <summary>
	/// On entry it sets weight 5 on the unit's tile, and nothing fires on that tick. Afterwards,
	/// when isTargetDieOrNullOrInAttackRange returns true, it clears the weight and goes to IDLE,
	/// and lasers drop their target.
	/// </summary>
	private void Update_FIGHTING()
	{		
		// State Controll
		if (m_StateLoop == false)
		{
			m_StateLoop = true;			
			Main.m_Grid_Manager.SetWeight(m_CurMapPosition, 5.0f);
		}
		else
		if (m_FireSystem.isTargetDieOrNullOrInAttackRange())
		{
			Main.m_Grid_Manager.SetWeight(m_CurMapPosition, 0.0f);
			SetState(OBJECTSTATE.IDLE);
			if (m_ObjectType == OBJECTTYPE.LASERTOWER || m_ObjectType == OBJECTTYPE.VILLAGE || m_ObjectType == OBJECTTYPE.ENEMYCASTLE)
			{
				m_Laser.SetLaserTargetTransform(null);
			}
		}
		else if ((m_SpecificType & SPECIFICTYPE.HEAL) != 0)	// 체력을 만땅으로 회복시키는 로직입니다
		{
			// Healers fire while the target is below max HP, then drop it.
			if (m_TargetObj.isHpMax() == false)
			{
				m_FireSystem.FireArrow();
				
			}
			else
			{
				SetTargetObj(null);
				SetState(OBJECTSTATE.IDLE);
			}
		}
		else if (m_ObjectType == OBJECTTYPE.LASERTOWER || m_ObjectType == OBJECTTYPE.VILLAGE || m_ObjectType == OBJECTTYPE.ENEMYCASTLE)	// 레이져
		{			
			// Lasers aim at the target's follow transform and deal attack × deltaTime per tick
			// while attacking: attack 200 at 0.02 seconds deals 4.
			m_Laser.SetLaserTargetTransform(m_TargetObj.m_SmoothTransformConstraint.gameObject.transform);
			if (m_Laser.GetLaserState() == LASERSTATE.ATTACK)
			{
				m_TargetObj.AddDamage(this, m_CharStatInfo.m_AttackStr * Time.deltaTime, false);
			}
		}
		else
		{
			// Other kinds fire through the fire system; a type-4 player removes itself after
			// firing.
			m_FireSystem.FireArrow();
			if (m_ObjectType == OBJECTTYPE.PLAYER && m_Type == 4)
			{
				SetState(OBJECTSTATE.DELETE);
			}
		}
	}
	
	private void Update_DIE()
	{
	}
#endregion Update-State

	/// <summary>
	/// Tiles and obstacles do nothing here unless they are being deleted. Talk timers run before
	/// the m_UpdateEnable gate, so a balloon works even when the state machine is off. After that,
	/// state time and the flash advance, depth z is refreshed from y as in SetAnimation, and the
	/// current state's handler runs.
	/// </summary>
	void FixedUpdate()
	{
		if (m_ObjectType == OBJECTTYPE.TILE || m_ObjectType == OBJECTTYPE.NOOVERLAPABLEOBJ)
		{
			if (m_ObjectState != OBJECTSTATE.DELETE)
				return;
		}

		// When the start delay reaches zero, the balloon shows and TalkBoxShowLeftTime counts
		// down. When that runs out, the balloon hides and the start delay is pushed far out so it
		// stays closed until the next SetTalk.
		m_TalkStartLeftTime -= Time.deltaTime;
		if (m_TalkStartLeftTime <= 0)
		{
			if (!TalkObj.activeSelf)
			{
				TalkObj.SetActive(true);
			}
			if (TalkBoxShowLeftTime >= 0)
			{
				TalkBoxShowLeftTime -= Time.deltaTime;
				if (TalkBoxShowLeftTime <= 0)
				{
					TalkBoxShowLeftTime = 0;
					m_TalkStartLeftTime = 9999999.0f;
					if (TalkObj.activeSelf)
					{
						TalkObj.SetActive(false);
					}
				}
			}
		}
		if (m_UpdateEnable == false)
			return;
		m_StateTime += Time.deltaTime;

		BrightUpdate();

		float DepthZ = gameObject.transform.localPosition.y / 1000.0f + m_DefaultDepthZ;
		if (m_ObjectType == OBJECTTYPE.TILE || m_ObjectType == OBJECTTYPE.EDITTILE)
		{
			DepthZ += 10;
		}
		Vector3 SpritePos = m_Sprite.transform.localPosition;
		SpritePos.z = DepthZ;
		m_Sprite.transform.localPosition = SpritePos;
		
		Vector3 ShadowPos = m_ShadowAnimationMangerObj.transform.localPosition;
		ShadowPos.z = DepthZ + 0.01f;
		m_ShadowAnimationMangerObj.transform.localPosition = ShadowPos;

		switch (m_ObjectState)
		{
		case OBJECTSTATE.IDLE:
			Update_IDLE();
			break;
		case OBJECTSTATE.FIGHTING:
			Update_FIGHTING();
			break;
		case OBJECTSTATE.ATTACK_MOVE:
			Update_ATTACK_MOVE();
			break;
		case OBJECTSTATE.SEARCH_TARGET:
			Update_SEARCH_TARGET();
			break;
		case OBJECTSTATE.PLAYER_RESPAWN:
			Update_PLAYER_RESPAWN();
			break;
		case OBJECTSTATE.ENEMY_RESPAWN:
			Update_ENEMY_RESPAWN();
			break;
		case OBJECTSTATE.GOWALK:
			Update_GOWALK();
			break;
		case OBJECTSTATE.HOVER:
			Update_HOVER();
			break;
		case OBJECTSTATE.DISAPPEAR:
			Update_DISAPPEAR();
			break;
		case OBJECTSTATE.DELETE:
			Update_DELETE();
			break;
		case OBJECTSTATE.PAUSE:
			// 어딜 누르든 이 상태로 진입한 캐릭터는 움직이지 않는다(대사 표시시)
			if (m_StateLoop == false)
			{
				m_StateLoop = true;
			}
			break;
		case OBJECTSTATE.GOIMMEDIATE:
			Update_GOIMMEDIATE();
			break;
		case OBJECTSTATE.DOOROPEN:
			if (m_StateLoop == false)
			{
				m_StateLoop = true;
			}
			break;
		case OBJECTSTATE.EXPLOSION:
			Update_EXPLOSION();
			break;
		// States with no case here, such as DIE, do nothing.
		default:
			break;
		}
	}





}
