/*
 * Holds the player's account-wide state: currency counters, server-loaded strings, equipment, army
 * experience and the selected boss. Start attaches one ValueController per counter and binds each,
 * plus the nickname label, to UI elements by numeric id, so it must run before SetUserNickName or
 * any gold change. Once the server strings are filled in, InitServerData hands each to its window
 * or manager and writes per-stage clear counts into the stage tables. In-game gold is tracked
 * three ways: gold gained, a displayed total, and a plain integer of real gold.
 */
using UnityEngine;

public class UserData : MonoBehaviour
{
	public bool m_AdPass = false; // 광고 제거 패스
	[HideInInspector]
	public int m_isFaceBookID = 0;
	public ValueController m_ChickenCouponController;
	public ValueController m_JewelController;
	public ValueController m_GoldController;

	public ValueController m_InGameGoldController; // 획득한 골드
	public ValueController m_InGameGoldController2;  // 현재 내가 가지고 있는 골드 + 획득한 골드
	public ValueController m_ClearItemController;
	public ValueController m_RainbowBugItemController;

	public int m_InGameRealGold = 0; // 실제 획득한 골드 (처음 초기화 금액 제외)
	public int m_InGameEnemyKillGold = 0; // 적을 잡아서 획득한 골드
	public int m_InGameEnemyKillBonusGold = 0; // 적을 잡았을때 추가 보너스 골드 (보스)

	[HideInInspector]
	public string m_StageClearServerData; // 스테이지 정보, 서버 저장 데이터
	[HideInInspector]
	public string m_QuestStateServerData; // 퀘스트 완료정보	
	[HideInInspector]
	public string m_ChickenCouponData; // 쿠폰 정보
	[HideInInspector]
	public string m_OptionDataServerData;

	public UserInfo m_UserInfo = new UserInfo ();
	public UserItemBonusState m_UserItemBonusState = new UserItemBonusState (); // 아이템에 의해서 변경되는 스탯 정보

	[HideInInspector]
	public string m_StatServerData;
	[HideInInspector]
	public int m_SelectedServerBossIndex;

	[HideInInspector]
	public int[] m_ItemsLevel = new int[20];
    public string m_EquipmentSlotDatas;
	[HideInInspector]
	public int m_LastClearStageIndex;
	[HideInInspector]
	public BossTable m_SelectedBossTable = null;
	[HideInInspector]
	public int m_SelectedLanguageIndex;
	[HideInInspector]
	public int[] m_CurArmyExp = new int[3]; // 전투시작 경험치
	[HideInInspector]
	public int[] m_AddArmyExp = new int[3]; // 전투로 얻은 경험치
	[HideInInspector]
	public int[] m_ArmyEquipAddStat = new int[9]; // 각 아이템 장비에 의해서 늘어난 능력치

	public WeaponInventory m_WeaponInven = new WeaponInventory();
	public UserEquipmentSlot m_UserEquipmentSlot;
	public bool m_isRetryOrNext = false;

	public ChickenCouponManager m_ChickenCouponManager;

	UILabel m_UserNickNameLabel;
	float m_fGoldUpdateTime;

	public MaintenanceStruct m_MaintenanceStruct = new MaintenanceStruct();

	// Use this for initialization
	void Start ()
	{
		// Each controller is created and attached here, replacing whatever reference the field
		// held before Start.
		m_UserEquipmentSlot = gameObject.AddComponent<UserEquipmentSlot>();
		m_ChickenCouponController = gameObject.AddComponent<ValueController> ();
		m_JewelController = gameObject.AddComponent<ValueController> ();
		m_GoldController = gameObject.AddComponent<ValueController> ();

		m_InGameGoldController = gameObject.AddComponent<ValueController> ();
		m_InGameGoldController2 = gameObject.AddComponent<ValueController> ();
		m_ClearItemController = gameObject.AddComponent<ValueController> ();
		m_RainbowBugItemController = gameObject.AddComponent<ValueController> ();

		m_ChickenCouponManager = gameObject.AddComponent<ChickenCouponManager> ();
		m_ChickenCouponManager.InitGUI(6142);
		
		m_ChickenCouponController.InitGUI(6139,false);
		m_JewelController.InitGUI(6141,false);
		m_GoldController.InitGUI(6140,false);

		m_InGameGoldController.InitGUI (1801, true);
		m_InGameGoldController2.InitGUI (1806, false);
		m_ClearItemController.InitGUI (1808, false);
		m_RainbowBugItemController.InitGUI (1809, false);

		m_UserNickNameLabel = NGUI_IDManager.FindInID<UILabel> ( 8005 ); // 닉네임 셋팅
	}

	public void SetUserNickName( string _strUserNickName )
	{
		Main.m_UserData.m_UserInfo.m_NickName = _strUserNickName;
		m_UserNickNameLabel.text = _strUserNickName;
	}

	public void InitServerData()
	{
		Main.m_QuestProcess.LoadDBQeustState (m_QuestStateServerData);
		Main.m_OptionWindow.InitVoidDefaultText ();
		Main.m_CouponWindowManager.LoadCouponData (m_ChickenCouponData);
		Main.m_OptionWindow.LoadOptionData (m_OptionDataServerData);
		Main.m_UserData.SetSelectedBossIndex (m_SelectedServerBossIndex);

		// m_StageClearServerData must be set first. Entry i holds the clear count for stage table
		// i, so "3,,1" gives stages 0, 1 and 2 counts of 3, 0 and 1; indices without a table are
		// skipped, and a non-numeric entry makes int.Parse throw.
		string[] SplitData = m_StageClearServerData.Split (',');
		for (int i = 0; i < SplitData.Length; i++) {
			StageStateTable pSST = Main.m_GameTableManager.Find_SST_Table (i);
			if (pSST == null) continue;
			int ClearCount = 0;

			if( SplitData[i].Length == 0 )
				ClearCount = 0; 
			else
				ClearCount = int.Parse (SplitData[i]);

			pSST.m_StarCost = ClearCount; // 스테이지 데이터 정리
		}

		Main.m_StatWindow.LoadStatString (m_StatServerData);
	}

	public void AddInGameRealGold( int _AddValue)
	{
		m_InGameRealGold += _AddValue;
	}

	public int GetChallengePrice()
	{
		// The price rises by 50 per cleared stage: a last cleared index of 3 gives (3 + 1) * 50 =
		// 200.
		int ChallengePrice = ( Main.m_UserData.m_LastClearStageIndex + 1 ) * 50;
		return ChallengePrice;
	}

	/// <summary>
	/// Changes the gained-gold counter, then recomputes the displayed total as stored gold plus
	/// gained gold: with 1000 stored and 50 gained, adding -30 leaves 20 gained and a total of
	/// 1020.
	/// </summary>
	public void AddImageGold( int _AddValue )
	{
		m_InGameGoldController.AddValue (_AddValue);
		m_InGameGoldController2.SetValue (m_GoldController.GetValue () + m_InGameGoldController.GetValue ());
	}

	public void AddArmyExp( int _iArmyType , int _Exp )
	{
		// Only army types 0 to 2 fit the three-slot arrays; any other value is ignored.
		if (_iArmyType < 0 || _iArmyType > 2)
			return;

		m_AddArmyExp[_iArmyType] += _Exp; 
	}

	public void SetSelectedBossIndex(int _BossIndex)
	{
		// An index with no table leaves the current selection unchanged.
		BossTable pBST = Main.m_GameTableManager.Find_BST_Table ( _BossIndex );
		if (pBST != null) {
			SetSelectedBossTable ( pBST );			
		}
	}

	public void SetSelectedBossTable( BossTable _pBST )
	{
		m_SelectedBossTable = _pBST;
	}

	public int GetSelectedBossIndex()
	{
		// Returns -1 when no boss is selected.
		int Value = -1;
		if (m_SelectedBossTable != null) {
			Value = m_SelectedBossTable.Bossindex;
		}
		return Value;
	}
	public int GetBossCallPrice()
	{
		int BossCallPrice = 0;
		// The price counts only once the selected boss has been called; otherwise 0 is returned.
		if (m_SelectedBossTable != null && m_SelectedBossTable.m_isCall == true) {
			BossCallPrice = m_SelectedBossTable.m_CallPrice;
		}
		return BossCallPrice;
	}

    // 관리자 체크
    public bool isAdmin()
    {
        return m_UserInfo.m_Admin;
    }
}
