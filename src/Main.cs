/*
 * Serves as the hub through which other scripts reach managers and windows. Each manager has an
 * inspector-filled instance field and a static twin of the same type. Awake copies every instance
 * into its static, keeps the screen awake, sets up NGUI ids, sends InitGUI to every object under
 * Main, then starts the lobby. Update watches the Escape key.
 */
using UnityEngine;

public class Main : MonoBehaviour {

    /// <summary>
    /// Fields named temp_ are only copied into the matching static in Awake; other code reads the
    /// statics, such as Main.m_Stage.
    /// </summary>
    public Stage					temp_Stage;
	/// <summary>
	/// The statics stay null until Main's Awake runs, and a second Main would overwrite them with
	/// its own fields.
	/// </summary>
	public static Stage				m_Stage;

	public Grid_Manager				temp_Grid_Manager;
	public static Grid_Manager		m_Grid_Manager;

	public EditButtonMenuWindow		temp_EditButtonMenuWindow;
	public static EditButtonMenuWindow	m_EditButtonMenuWindow;

	public MapManager				temp_MapManager;
	public static MapManager		m_MapManager;

	public LoginWindow				temp_LoginWindow;
	public static LoginWindow		m_LoginWindow;

	public Lobby					temp_Lobby;
	public static Lobby				m_Lobby;

	public PHPServerLayer			temp_PHPServerLayer;
	public static PHPServerLayer	m_PHPServerLayer;

	public MessageBoxManager		temp_MessageBoxManager;
	public static MessageBoxManager	m_MessageBoxManager;

	public LobbyBGWindow			temp_LobbyBGWindow;
	public static LobbyBGWindow		m_LobbyBGWindow;

	public TowerWindowManager		temp_TowerWindowManager;
	public static TowerWindowManager	m_TowerWindowManager;

	/// <summary>
	/// Table loaders read m_UserData's language index, so it must be set before LoadGameTable runs.
	/// </summary>
	public UserData					temp_UserData;
	public static UserData				m_UserData;

	public MapListWindow			temp_MapListWindow;
	public static MapListWindow			m_MapListWindow;

	public StageWindow				temp_StageWindow;
	public static StageWindow			m_StageWindow;

	public EditObjListWindow		temp_EditObjListWindow;
	public static EditObjListWindow			m_EditObjListWindow;

	public StageResultWindow		temp_StageResultWindow;
	public static StageResultWindow			m_StageResultWindow;

	public GameOverWindow			temp_GameOverWindow;
	public static GameOverWindow	m_GameOverWindow;

	public MissionBoardWindow		temp_MissionBoardWindow;
	public static MissionBoardWindow	m_MissionBoardWindow;

	public StackingWindowManager	temp_StackingWindowManager;
	public static StackingWindowManager	m_StackingWindowManager;

	public InstanceManager			temp_InstanceManager;
	public static InstanceManager	m_InstanceManager;

	public BattleManager			temp_BattleManager;
	/// <summary>
	/// BattleManager's castle setters and level query are reached through this static;
	/// FindNearEnemy is static and needs no instance.
	/// </summary>
	public static BattleManager		m_BattleManager;

	public InGameShopWindowManager			temp_InGameShopWindowManager;
	public static InGameShopWindowManager			m_InGameShopWindowManager;

	public SFXManager				temp_SFXManager;
	public static SFXManager				m_SFXManager;

	public HelpTextManager			temp_HelpTextManager;
	public static HelpTextManager			m_HelpTextManager;

	public StageStartLevelStateWindow		temp_StageStartLevelStateWindow;
	public static StageStartLevelStateWindow	m_StageStartLevelStateWindow;

	public TowerPopupWindowManager			temp_TowerPopupWindowManager;
	public static TowerPopupWindowManager		m_TowerPopupWindowManager;

	public GameTableManager			temp_GameTableManager;
	public static GameTableManager			m_GameTableManager;

	public TalkWindowManager	temp_TalkWindowManager;
	public static TalkWindowManager	m_TalkWindowManager;

	public FauseWindow				temp_FouseWindow;
	public static FauseWindow			m_FouseWindow;

	public BossGaugeWindow				temp_BossGaugeWindow;
	public static BossGaugeWindow			m_BossGaugeWindow;

	public ScoreWindow				temp_ScoreWindow;
	public static ScoreWindow			m_ScoreWindow;

	public CreateIDWindow				temp_CreateIDWindow;
	public static CreateIDWindow		m_CreateIDWindow;

	public GoldStoreWindow				temp_GoldStoreWindow;
	public static GoldStoreWindow			m_GoldStoreWindow;

	public TowerCloudManager				temp_TowerCloudManager;
	public static TowerCloudManager			m_TowerCloudManager;

	public DamageNumManager				temp_DamageNumManager;
	public static DamageNumManager			m_DamageNumManager;

	/// <summary>
	/// ChallengeManger counts living allies through this window's m_CurManCnt.
	/// </summary>
	public MyBossHPAndSkillWindow			temp_MyBossHPAndSkillWindow;
	public static MyBossHPAndSkillWindow		m_MyBossHPAndSkillWindow;

	public StackingPreviewWindowManager			temp_StackingPreviewWindowManager;
	public static StackingPreviewWindowManager		m_StackingPreviewWindowManager;

	public TowerManager				temp_TowerManager;
	public static TowerManager			m_TowerManager;

	public WeaponGetWindow	temp_WeaponGetWindow;
	public static WeaponGetWindow		m_WeaponGetWindow;

	public MyUnitWindow	temp_MyUnitWindow;
	public static MyUnitWindow		m_MyUnitWindow;

	public EnemyDieDropItemManager	temp_EnemyDieDropItemManager;
	public static EnemyDieDropItemManager		m_EnemyDieDropItemManager;

	public ItemGotchaWindow	temp_ItemGotchaWindow;
	public static ItemGotchaWindow		m_ItemGotchaWindow;

	/// <summary>
	/// Update posts the Escape exit message through this notice component.
	/// </summary>
	public NPCNotice	temp_NPCNotice;
	public static NPCNotice		m_NPCNotice;
		
	public QuestListWindow	temp_QuestListWindow;
	public static QuestListWindow		m_QuestListWindow;
	
	public QuestProcess	temp_QuestProcess;
	public static QuestProcess		m_QuestProcess;
	
	public StageIntroWindow	temp_StageIntroWindow;
	public static StageIntroWindow		m_StageIntroWindow;	
	
	/// <summary>
	/// FriendListManager's coroutines reach m_LoginWindow, m_TowerWindowManager and
	/// m_PHPServerLayer through these statics.
	/// </summary>
	public FriendListManager	temp_FriendListManager;
	public static FriendListManager		m_FriendListManager;

	public InteractiveConsole	temp_InteractiveConsole;
	public static InteractiveConsole		m_InteractiveConsole;
	                                        
	public QuestRewardWindow	temp_QuestRewardWindow;
	public static QuestRewardWindow		m_QuestRewardWindow;
	                                        
	public ChallengeManger	temp_ChallengeManger;
	public static ChallengeManger		m_ChallengeManger;

	public SkyManager	temp_SkyManager;
	public static SkyManager		m_SkyManager;

    public SelectLanguage temp_SelectLanguage;
    public static SelectLanguage m_SelectLanguage;

    public CreateNickName temp_CreateNickName;
    public static CreateNickName m_CreateNickName;

    public OptionWindow temp_OptionWindow;
    public static OptionWindow m_OptionWindow;

    public StatWindow temp_StatWindow;
    public static StatWindow m_StatWindow;

    public EffectLink temp_EffectLink;
    public static EffectLink m_EffectLink;

    public PuzzleWindowManager temp_PuzzleWindowManager;
    public static PuzzleWindowManager m_PuzzleWindowManager;

    public CouponWindowManager temp_CouponWindowManager;
    public static CouponWindowManager m_CouponWindowManager;

    public CharTalkManager temp_CharTalkManager;
    /// <summary>
    /// Load_CTT_CSVFile adds rows to this manager's m_pCTT, so it must be assigned before the
    /// tables load.
    /// </summary>
    public static CharTalkManager m_CharTalkManager;
	
	// Use this for initialization
	void Awake ()  
	{
		// Turns off the device's screen-sleep timeout, so the display stays on while the game
		// runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 

		// Every static is set before anything below runs, so InitGUI handlers and Lobby.init can
		// already read Main's statics.
		m_Stage						= temp_Stage;
		m_EditButtonMenuWindow		= temp_EditButtonMenuWindow;
		m_Grid_Manager				= temp_Grid_Manager;
		m_MapManager				= temp_MapManager;
		m_LoginWindow				= temp_LoginWindow;
		m_Lobby						= temp_Lobby;
		m_PHPServerLayer			= temp_PHPServerLayer;
		m_MessageBoxManager			= temp_MessageBoxManager;
		m_LobbyBGWindow				= temp_LobbyBGWindow;
		m_TowerWindowManager		= temp_TowerWindowManager;
		m_UserData					= temp_UserData;
		m_MapListWindow				= temp_MapListWindow;
		m_StageWindow				= temp_StageWindow;
		m_EditObjListWindow			= temp_EditObjListWindow;
		m_StageResultWindow			= temp_StageResultWindow;
		m_GameOverWindow			= temp_GameOverWindow;
		m_MissionBoardWindow		= temp_MissionBoardWindow;
		m_StackingWindowManager		= temp_StackingWindowManager;
		m_InstanceManager			= temp_InstanceManager;
		m_BattleManager				= temp_BattleManager;
		m_InGameShopWindowManager	= temp_InGameShopWindowManager;
		m_SFXManager				= temp_SFXManager;
		m_HelpTextManager			= temp_HelpTextManager;
		m_StageStartLevelStateWindow = temp_StageStartLevelStateWindow;
		m_TowerPopupWindowManager	= temp_TowerPopupWindowManager;
		m_GameTableManager			= temp_GameTableManager;
		m_TalkWindowManager			= temp_TalkWindowManager;
		m_FouseWindow				= temp_FouseWindow;
		m_BossGaugeWindow			= temp_BossGaugeWindow;
		m_ScoreWindow				= temp_ScoreWindow;
		m_CreateIDWindow			= temp_CreateIDWindow;
		m_GoldStoreWindow			= temp_GoldStoreWindow;
		m_TowerCloudManager			= temp_TowerCloudManager;
		m_DamageNumManager			= temp_DamageNumManager;
		m_MyBossHPAndSkillWindow	= temp_MyBossHPAndSkillWindow;
		m_StackingPreviewWindowManager = temp_StackingPreviewWindowManager;
		m_TowerManager				= temp_TowerManager;
		m_WeaponGetWindow			= temp_WeaponGetWindow;
		m_MyUnitWindow				= temp_MyUnitWindow;
		m_EnemyDieDropItemManager	= temp_EnemyDieDropItemManager;
		m_ItemGotchaWindow			= temp_ItemGotchaWindow;
		m_NPCNotice					= temp_NPCNotice;
		m_QuestListWindow			= temp_QuestListWindow;
		m_QuestProcess				= temp_QuestProcess;
		m_StageIntroWindow			= temp_StageIntroWindow;
		m_FriendListManager			= temp_FriendListManager;
		m_InteractiveConsole		= temp_InteractiveConsole;
		m_QuestRewardWindow			= temp_QuestRewardWindow;
		m_ChallengeManger			= temp_ChallengeManger;
		m_SkyManager				= temp_SkyManager;

        // An empty inspector field leaves its static null, and nothing here reports it.
        m_SelectLanguage = temp_SelectLanguage;
        m_CreateNickName = temp_CreateNickName;
        m_OptionWindow = temp_OptionWindow;
        m_StatWindow = temp_StatWindow;
        m_EffectLink = temp_EffectLink;
        m_PuzzleWindowManager = temp_PuzzleWindowManager;
        m_CouponWindowManager = temp_CouponWindowManager;
        m_CharTalkManager = temp_CharTalkManager;
		
		// Runs ahead of the InitGUI broadcast, so any handler that relies on NGUI ids finds them
		// already set up.
		NGUI_IDManager.Init();
		
		// 하위 모든 것에 InitGUI 를 전파 한다	
		Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>(true);
		
		// Passing true includes inactive objects, and the result also holds Main's own transform,
		// so InitGUI reaches this object and everything beneath it.
		foreach(var child in trans)
		{
			// SendMessage calls InitGUI on each component of that object that defines it;
			// DontRequireReceiver lets objects without it pass with no error.
			child.gameObject.SendMessage("InitGUI", null, SendMessageOptions.DontRequireReceiver);
		}	
		
		
		// The lobby starts last, after all statics are set and every object has received InitGUI.
		m_Lobby.init();
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// GetKeyDown is true only on the frame the key goes down, so holding Escape posts one
		// message. On Android the back button also reports as Escape.
		if (Input.GetKeyDown(KeyCode.Escape) == true)
		{
			// Escape does not quit directly; it posts an exit-game message through the NPC notice,
			// using a text taken from ErrorList.
			Main.m_NPCNotice.Add_Message((int)NPCTYPE.YABAWE, GameMessageType.ExitGame, ErrorList.GetErrorText(516));
		}
	}
}
