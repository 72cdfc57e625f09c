/*
 * Sends the game's requests to one HTTP endpoint and routes the text replies to the code that
 * handles them. Each REQ_ coroutine builds a form whose "select" field names the action, posts it
 * to url, shows the loading panel, yields until the reply arrives, then hides the panel. The reply
 * is kept in the shared www field. A caller then calls ParseDownloadData, which reads the action
 * name and result code at the head of the reply and passes the rest to a RES_ handler here or on
 * another game window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PHPServerLayer : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance and every request posts to the same endpoint; it must be set
    /// before the first request is started.
    /// </summary>
    public static string url = "http://127.0.0.1:8090/";// the game server stand-in; the player sets it from --server URL or GAMESERVER_URL

    /// <summary>
    /// Holds the reply of whichever request was started last; each REQ_ method replaces it.
    /// ParseDownloadData reads it, so parse one reply before starting the next request.
    /// </summary>
    public WWW www;
    /// <summary>
    /// SentPacket and ReceivePacket toggle this, so it must be found by InitGUI or assigned before
    /// any request runs.
    /// </summary>
    public GameObject m_LoadingPanel;
    /// <summary>
    /// Raised by REQ_GetRandomItem when a boss-kill item request starts, so other code can see that
    /// one was sent.
    /// </summary>
    public bool m_BossKillItemSendReq = false;

    /// <summary>
    /// Guard flag that makes InitGUI run its lookup only once.
    /// </summary>
    public bool m_InitGUI = false;
    // Use this for initialization
    public void Start ()
    {
        
    }
    
    /// <summary>
    /// Looks up the loading panel by its NGUI id. A repeat call returns early, so the panel found
    /// the first time is kept.
    /// </summary>
    public void InitGUI()
    {
        if(m_InitGUI == true)
            return;
        
        m_InitGUI = true;
        
        m_LoadingPanel = NGUI_IDManager.FindInID<Transform>(8900).gameObject;
    }
	/// <summary>
	/// Shows the loading panel while a request is in flight. A null panel throws here.
	/// </summary>
	public void SentPacket()
	{
		m_LoadingPanel.SetActive(true);
	}
	
	/// <summary>
	/// Hides the loading panel once the yield on www has finished, whether the server answered or
	/// not.
	/// </summary>
	public void ReceivePacket()
	{
		m_LoadingPanel.SetActive(false);
	}

    /// <summary>
    /// Posts a login. The reply is handled by RES_Login, which fills the user data from the reply's
    /// fields.
    /// </summary>
    public IEnumerator REQ_Login(string _DeviceID, string _FaceBookID, string _NickName)
    {
        // WWWForm을 작성합니다
        WWWForm form = new WWWForm();
        form.AddField("select", "login");
        form.AddField("UserID", _DeviceID);
        form.AddField("UserNickName", _NickName);

        // The Facebook flag comes from the login window's state, not from the parameters, and is
        // sent as 1 or 0.
        if (Main.m_LoginWindow.m_isFaceBookLogin == true)
        {
            form.AddField("isFaceBookLogin", 1);
        }
        else
        {
            form.AddField("isFaceBookLogin", 0);
        }

		// Sends the device id from OpenUDID next to the passed-in ID, so the server receives both.
		form.AddField("DeviceUniqueID", OpenUDID.GetUDID());
        form.AddField("FacebookID", _FaceBookID);

        // Posting a WWWForm makes this a POST, and the request starts as soon as the WWW object is
        // built.
        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

	/// <summary>
	/// Asks for another user's info. RES_OtherUserInfo uses the reply to update that user's entry
	/// in the friend list.
	/// </summary>
	public IEnumerator REQ_OtherUserInfo(string _OtherUserID)
	{
		WWWForm form = new WWWForm();
		form.AddField("select", "otheruserinfo");
		form.AddField("OtherUserID", _OtherUserID);

		www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
	}

    public IEnumerator REQ_GetWeaponItem()
    {
        // The user ID is read from the stored user info, so this only makes sense after a
        // successful login has set it.
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;

        WWWForm form = new WWWForm();
        form.AddField("select", "getweaponitem");
        form.AddField("UserID", strUserID);
        
        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Registers an account. The four values are posted as plain form fields, with no change made
    /// here.
    /// </summary>
    public IEnumerator REQ_CreateID(string _ID, string _PW, string _NickName, string _Email)
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "createid");

        form.AddField("UserID", _ID);
        form.AddField("UserPW", _PW);
        form.AddField("UserNickName", _NickName);
        form.AddField("Email", _Email);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

	/// <summary>
	/// Forwards a store purchase record to the server. Only purchaseTime needs ToString; the other
	/// fields are added as given.
	/// </summary>
	public IEnumerator REQ_BuyJewel(PurchaseStructure purchase, string _ID)
	{
		WWWForm form = new WWWForm();
		form.AddField("select", "buyjewel");
		form.AddField("UserID", _ID);

		form.AddField("orderId", purchase.orderId);
		form.AddField("productId", purchase.productId);
		form.AddField("purchaseTime", purchase.purchaseTime.ToString());
		form.AddField("purchaseToken", purchase.purchaseToken);
		form.AddField("signature", purchase.signature);
		form.AddField("originalJson", purchase.originalJson);

		www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
	}

	public IEnumerator REQ_BuyGold(string purchaseCode, string _ID)
	{
		WWWForm form = new WWWForm();
		form.AddField("select", "buygold");
		form.AddField("UserID", _ID);

		form.AddField("productId", purchaseCode);

		www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
	}

    /// <summary>
    /// Besides the product, this sends the current quest clear string, so quest progress reaches
    /// the server along with the purchase.
    /// </summary>
    public IEnumerator REQ_BuyChickenCoupon(string purchaseCode, string _ID)
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "buychickencoupon");
        form.AddField("UserID", _ID);

        form.AddField("productId", purchaseCode);

        string QuestClearData = Main.m_QuestProcess.GetQuestClearData();
        form.AddField("QuestClearData", QuestClearData);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    public IEnumerator REQ_BuyRedBug(string purchaseCode, string _ID)
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "buyredbug");
        form.AddField("UserID", _ID);

        form.AddField("productId", purchaseCode);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }
	//초콜릿 추가
    public IEnumerator REQ_BuyRainbowBug(string purchaseCode, string _ID)
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "buyrainbowbug");
        form.AddField("UserID", _ID);

        form.AddField("productId", purchaseCode);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

	/// <summary>
	/// Reports a stage result. Some values come from the parameters, and others are read from
	/// global managers at the moment the form is built.
	/// </summary>
	public IEnumerator REQ_StageClear(
		int _isClear,
		string _ID, 
		int _StageIndex, 
		int _StarCnt, 
		int _ObtainGold, 
		int _KnightAddExp,
		int _ArcherAddExp,
		int _MagicianAddExp,
		string _QuestClearData,
		int _BossCallPrice)
    {
        //스테이지 클리어
        WWWForm form = new WWWForm();
        form.AddField("select", "stageclear");
        form.AddField("UserID", _ID);

        form.AddField("StageIndex", _StageIndex);
        form.AddField("StageStarCnt", _StarCnt);
        form.AddField("ObtainGold", _ObtainGold);
        form.AddField("KnightAddExp", _KnightAddExp);
		form.AddField("ArcherAddExp", _ArcherAddExp);
		form.AddField("MagicianAddExp", _MagicianAddExp);

        form.AddField("QuestClearData", _QuestClearData);

		form.AddField("isClear", _isClear);
		// The selected boss, the last coupon type used, the challenge mode and the puzzle item
		// flags are read from live game state, so they must still hold this run's values when this
		// is called.
		form.AddField("SelectedBossIndex", Main.m_UserData.GetSelectedBossIndex());

		form.AddField("BossCallPrice", _BossCallPrice);
		form.AddField("WhichCouponUse", Main.m_UserData.m_ChickenCouponManager.m_LastUseCouponType);
		if(Main.m_ChallengeManger.isChallengeMode() == true)
			form.AddField("isChallengeMode", 1);
		else
			form.AddField("isChallengeMode", 0);

		// Sends the sky manager's current time plus 3, not the raw time.
		form.AddField("CurBGSkyTime", Main.m_SkyManager.GetCurTime()+3);

		// Bool flags are sent as the integers 1 or 0, the same way as isChallengeMode above and
		// isUseRainbowItem below.
		if(Main.m_PuzzleWindowManager.m_UseClearItem == true)
			form.AddField("isUseClearItem", 1);
		else
			form.AddField("isUseClearItem", 0);

		if(Main.m_PuzzleWindowManager.m_UseRainbowItem == true)
			form.AddField("isUseRainbowItem", 1);
		else
			form.AddField("isUseRainbowItem", 0);


        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

	/// <summary>
	/// Sends a quest update for the given quest, with the full quest clear string next to its
	/// index.
	/// </summary>
	public IEnumerator REQ_QuestUpdateOrClear(QuestTable _pQST)
    {
        // The quest's state is set to -1 before the form is built, so the change happens even if
        // the request then fails.
        _pQST.m_QuestState = -1;

        //서버에 퀘스트 관련한것 전송해 주기
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;

        WWWForm form = new WWWForm();
        form.AddField("select", "questclear");
        form.AddField("UserID", strUserID);

        form.AddField("QuestIndex", _pQST.index);
        string QuestClearData = Main.m_QuestProcess.GetQuestClearData();
        form.AddField("QuestClearData", QuestClearData);
        

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Sells one weapon, picked out by its unique index. RES_SellItem on the unit window handles
    /// the reply.
    /// </summary>
    public IEnumerator REQ_ItemSell(WeaponItem _WeaponItem)
    {
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;

        WWWForm form = new WWWForm();
        form.AddField("select", "sellweapon");
        form.AddField("UserID", strUserID);
        form.AddField("UniqueIndex", _WeaponItem.m_UniqueIndex);
        

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// A helper that runs the language request, waits for it, then parses the reply so that
    /// RES_ChangeLanguage on the language selector handles it.
    /// </summary>
    public IEnumerator co_REQ_ChangeLanguage()
    {
        yield return StartCoroutine(Main.m_PHPServerLayer.REQ_ChangeLanguage());

        string retVal = Main.m_PHPServerLayer.ParseDownloadData();
        if (retVal == "1")
        {
        }
    }

    /// <summary>
    /// Sends the language index already stored in the user data, so set m_SelectedLanguageIndex
    /// before calling this.
    /// </summary>
    public IEnumerator REQ_ChangeLanguage()
    {
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;
        WWWForm form = new WWWForm();
        form.AddField("select", "changelanguage");
        form.AddField("UserID", strUserID);
        form.AddField("SelectedLanguageIndex", Main.m_UserData.m_SelectedLanguageIndex);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    //닉네임 생성
    public IEnumerator REQ_CreateNickName( string _UserNickName )
    {
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;
        WWWForm form = new WWWForm();
        form.AddField("select", "createnickname");
        form.AddField("UserID", strUserID);
        form.AddField("NickName", _UserNickName);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Unlike most requests, this sends no UserID: the account is found by the Facebook ID and the
    /// device id.
    /// </summary>
    public IEnumerator REQ_ChangeAccount(string _FaceBookID)
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "changeaccount");
        form.AddField("FaceBookID", _FaceBookID);
		form.AddField("DeviceUniqueID", OpenUDID.GetUDID());

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    //옵션정보를 저장
    public IEnumerator REQ_SaveOption(string _OptionData)
    {
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;
        WWWForm form = new WWWForm();
        form.AddField("select", "saveoptiondata");
        form.AddField("UserID", strUserID);
        form.AddField("OptionData", _OptionData);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    //쿠폰교환정보를 서버로 보낸다.
    public IEnumerator REQ_ExChangeCoupon()
    {
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;
        WWWForm form = new WWWForm();
        form.AddField("select", "exchangecoupon");
        form.AddField("UserID", strUserID);

        //퀘스트 데이터를 조인 해서 보낸다.
        string QuestClearData = Main.m_QuestProcess.GetQuestClearData();
        form.AddField("QuestClearData", QuestClearData);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// The gotcha type enum is sent as its integer value.
    /// </summary>
    public IEnumerator REQ_GetGotchaItem( int _ItemIndex, GotchaType _GotchaType)
    {
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;
        WWWForm form = new WWWForm();
        form.AddField("select", "getgotchaitem");
        form.AddField("UserID", strUserID);
        form.AddField("ItemIndex", _ItemIndex);
        form.AddField("GotchaType", (int)_GotchaType);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Non-coroutine entry point that starts REQ_GetBossKillItem and returns at once, without
    /// waiting for the reply.
    /// </summary>
    public void CoRtn_REQ_GetBossKillItem(int _StageIndex, long _UniqueIndex)
    {
        StartCoroutine(REQ_GetBossKillItem(_StageIndex, _UniqueIndex));
    }

    /// <summary>
    /// Chains the random-item request and its parsing, so the reply reaches RES_GetRandomItem on
    /// the weapon window before this coroutine ends.
    /// </summary>
    public IEnumerator REQ_GetBossKillItem( int _StageIndex, long _UniqueIndex )
    {
        string strUserID = Main.m_UserData.m_UserInfo.m_ID;

        yield return StartCoroutine(Main.m_PHPServerLayer.REQ_GetRandomItem(strUserID, _StageIndex, _UniqueIndex));

        string retVal = Main.m_PHPServerLayer.ParseDownloadData();
        if (retVal == "1")
        {
            // success
        }
    }

	/// <summary>
	/// Asks for a random item for a stage. The unique index is a long and is sent as a string
	/// field.
	/// </summary>
	public IEnumerator REQ_GetRandomItem( string _ID, int _StageIndex, long _UniqueIndex )
    {
        m_BossKillItemSendReq = true;
        WWWForm form = new WWWForm();
        form.AddField("select", "getrandomitem");
        form.AddField("UserID", _ID);
        
        form.AddField("StageIndex", _StageIndex);
        form.AddField("UniqueIndex", _UniqueIndex.ToString());

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Saves the equip string along with the quest clear string. The user equipment slot's
    /// RES_SetEquip handles the reply.
    /// </summary>
    public IEnumerator REQ_SetEquip( string _ID, string _strEquipData )
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "setequip");
        form.AddField("UserID", _ID);
        form.AddField("EquipData", _strEquipData);

        //퀘스트 데이터를 조인 해서 보낸다.
        string QuestClearData = Main.m_QuestProcess.GetQuestClearData();
        form.AddField("QuestClearData", QuestClearData);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Requires at least five source indices: fewer throws IndexOutOfRangeException at the first
    /// missing slot, and a null entry throws on ToString. Extra entries past the fifth are ignored.
    /// </summary>
    public IEnumerator REQ_WeaponUpgrade( string _ID, string _TargetWeaponItemUniqueIndex, string[]_SourceWeaponItemsUniqueIndex )
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "weaponupgrade");
        form.AddField("UserID", _ID);

        form.AddField("DestWeaponUniqueIndex", _TargetWeaponItemUniqueIndex.ToString());
        form.AddField("SourceWeapon1UniqueIndex", _SourceWeaponItemsUniqueIndex[0].ToString());
        form.AddField("SourceWeapon2UniqueIndex", _SourceWeaponItemsUniqueIndex[1].ToString());
        form.AddField("SourceWeapon3UniqueIndex", _SourceWeaponItemsUniqueIndex[2].ToString());
        form.AddField("SourceWeapon4UniqueIndex", _SourceWeaponItemsUniqueIndex[3].ToString());
        form.AddField("SourceWeapon5UniqueIndex", _SourceWeaponItemsUniqueIndex[4].ToString());

        //퀘스트 데이터를 조인 해서 보낸다.
        string QuestClearData = Main.m_QuestProcess.GetQuestClearData();
        form.AddField("QuestClearData", QuestClearData);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Posts only the action name, with no user ID. The score window's RES_Score reads the reply.
    /// </summary>
    public IEnumerator REQ_Score()
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "score");

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Sends the stat string and the gold amount given by the caller. The stat window's
    /// RES_UpdateStat handles the reply.
    /// </summary>
    public IEnumerator REQ_StatUpdate(string _StatString, int _PreUseGold)
    {
        WWWForm form = new WWWForm();
        form.AddField("select", "statupdate");
        form.AddField("UserID", Main.m_UserData.m_UserInfo.m_ID );
        form.AddField("StatString", _StatString);
        form.AddField("PreUseGold", _PreUseGold);

        //퀘스트 데이터를 조인 해서 보낸다.
        string QuestClearData = Main.m_QuestProcess.GetQuestClearData();
        form.AddField("QuestClearData", QuestClearData);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }


    /// <summary>
    /// Sends a column name instead of an index: the zero-based index is made one-based, so item 0
    /// becomes "Item1Lv" and item 8 becomes "Item9Lv".
    /// </summary>
    public IEnumerator REQ_ItemLevelUp(int _ItemIndex)
    {
        Debug.Log("REQ_ItemLevelUp " + _ItemIndex);

        WWWForm form = new WWWForm();
        form.AddField("select", "itemlevelup");
        form.AddField("UserID", Main.m_UserData.m_UserInfo.m_ID);

        string strFieldName = string.Format("Item{0}Lv", (_ItemIndex + 1));

        form.AddField("ItemLvFieldName", strFieldName);

        www = new WWW(url, form);
		SentPacket();
		yield return www;
		ReceivePacket();
    }

    /// <summary>
    /// Handles the login reply. Code "1" means success, and every other code is handed back to the
    /// caller as is. Codes "0" and "2" add a message box; any other code changes nothing.
    /// </summary>
    public string RES_Login(string _Result, string _text)
    {
        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "로그인실패");
                break;
            case "2":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "아이디나 패스워드가 잘못되었습니다.");
                break;
            case "1":
                // Records are split on '&' and fields on '`'. The loop below stops one short, so
                // for "n`id`...&" the empty piece after the final '&' is skipped; a last record
                // with no trailing '&' would also be skipped.
                string[] tempDatas = _text.Split('&');
                string[][] userData = new string[tempDatas.Length][];

                for (int i = 0; i < tempDatas.Length; i++)
                {
                    userData[i] = tempDatas[i].Split('`');
                }
                // Each record needs at least 41 fields (indices 0 to 40). Fewer throws
                // IndexOutOfRangeException, and a non-numeric field throws FormatException partway
                // through, leaving the user data partly updated.
                for (int i = 0; i < userData.Length - 1; i++)
                {
                    Main.m_UserData.SetUserNickName(userData[i][0]);
					Main.m_UserData.m_UserInfo.m_ID = userData[i][1];
					// Admin is reset to false first and set true only when field 3 parses to
					// exactly 1.
					Main.m_UserData.m_UserInfo.m_Admin = false;
					Main.m_UserData.m_UserInfo.m_SecurityCode = userData[i][2];

					if(int.Parse(userData[i][3]) == 1)
						Main.m_UserData.m_UserInfo.m_Admin = true;

					Main.m_UserData.m_UserInfo.m_Email = userData[i][4];

					Main.m_UserData.m_JewelController.SetValue( int.Parse(userData[i][5]));
					Main.m_UserData.m_GoldController.SetValue(long.Parse(userData[i][6]));

					Main.m_UserData.m_LastClearStageIndex = int.Parse(userData[i][7]);

					Main.m_UserData.m_ItemsLevel[0] = int.Parse(userData[i][8]);
					Main.m_UserData.m_ItemsLevel[1] = int.Parse(userData[i][9]);
					Main.m_UserData.m_ItemsLevel[2] = int.Parse(userData[i][10]);
					Main.m_UserData.m_ItemsLevel[3] = int.Parse(userData[i][11]);
					Main.m_UserData.m_ItemsLevel[4] = int.Parse(userData[i][12]);
					Main.m_UserData.m_ItemsLevel[5] = int.Parse(userData[i][13]);
					Main.m_UserData.m_ItemsLevel[6] = int.Parse(userData[i][14]);
					Main.m_UserData.m_ItemsLevel[7] = int.Parse(userData[i][15]);
					Main.m_UserData.m_ItemsLevel[8] = int.Parse(userData[i][16]);

					// The stage clear, equipment, quest, stat, option and coupon fields are stored
					// as raw strings for other code to decode. The equipment string is applied
					// later, by RES_GetWeaponItems.
					Main.m_UserData.m_StageClearServerData = userData[i][17];

					Main.m_UserData.m_CurArmyExp[0] = int.Parse(userData[i][18]);
					Main.m_UserData.m_CurArmyExp[1] = int.Parse(userData[i][19]);
					Main.m_UserData.m_CurArmyExp[2] = int.Parse(userData[i][20]);

					Main.m_UserData.m_EquipmentSlotDatas = userData[i][21];

					Main.m_UserData.m_QuestStateServerData = userData[i][22];

					Main.m_UserData.m_SelectedServerBossIndex = int.Parse(userData[i][23]);

					Main.m_UserData.m_ChickenCouponManager.m_iChickenCoupon = int.Parse(userData[i][24]);
					Main.m_UserData.m_ChickenCouponManager.m_iChickenCouponTimeCnt = int.Parse(userData[i][25]);
					// Invariant culture makes "1.5" parse the same whatever the device locale.
					Main.m_UserData.m_ChickenCouponManager.m_fChickenCouponRespawnElapsedTime = float.Parse(userData[i][26], System.Globalization.CultureInfo.InvariantCulture);
					// The coupon display shows the stored coupons plus the time-earned count: for
					// example 3 and 2 show as 5.
					Main.m_UserData.m_ChickenCouponController.SetValue(Main.m_UserData.m_ChickenCouponManager.m_iChickenCoupon + Main.m_UserData.m_ChickenCouponManager.m_iChickenCouponTimeCnt);

					Main.m_TowerWindowManager.m_isGetDayJewel = int.Parse(userData[i][27]);

                    Main.m_UserData.m_SelectedLanguageIndex = int.Parse(userData[i][28]); 

                    Main.m_SkyManager.SetCurTime(int.Parse(userData[i][29]));

                    Main.m_UserData.m_isFaceBookID = int.Parse(userData[i][30]);

                    Main.m_UserData.m_StatServerData = userData[i][31];
                    Main.m_UserData.m_OptionDataServerData = userData[i][32];

                    Main.m_UserData.m_ChickenCouponData = userData[i][33];

                    Main.m_UserData.m_ClearItemController.SetValue(int.Parse(userData[i][34]));

                    Main.m_UserData.m_MaintenanceStruct.ServerState = int.Parse(userData[i][35]);
                    Main.m_UserData.m_MaintenanceStruct.LimitEnterBundleVersion = userData[i][36];
                    Main.m_UserData.m_MaintenanceStruct.MaintenanceMessage[0] = userData[i][37];
                    Main.m_UserData.m_MaintenanceStruct.MaintenanceMessage[1] = userData[i][38];
                    Main.m_UserData.m_MaintenanceStruct.MaintenanceMessage[2] = userData[i][39];

                    Main.m_UserData.m_RainbowBugItemController.SetValue(int.Parse(userData[i][40]));
                }
                break;
        }

        return _Result;
    }

    /// <summary>
    /// Code "1" updates friend entries keyed by the friend ID in field 1. Other codes are only
    /// returned.
    /// </summary>
    public string RES_OtherUserInfo(string _Result, string _text)
    {
        switch (_Result)
        {
            case "0":
                break;
            case "2":
                break;
            case "1":
                string[] tempDataString = _text.Split('&');
                string[][] tempDatas = new string[tempDataString.Length][];

                for (int i = 0; i < tempDataString.Length; i++)
                {
                    tempDatas[i] = tempDataString[i].Split('`');
                }
                // As in RES_Login, the loop stops one short to skip the empty piece after a
                // trailing '&'.
                for (int i = 0; i < tempDatas.Length - 1; i++)
                {
                    string tempNickName = tempDatas[i][0];//0
                    string tempFriendID = tempDatas[i][1];//1
                    int tempClearStageIndex = int.Parse(tempDatas[i][2]) + 1;//2 - 지금은 스테이지가 몽땅 클리어를 하고 있으므로 +1을 해둠
                    int tempPlayTime = int.Parse(tempDatas[i][3]);//3

                    Main.m_FriendListManager.UpdateFriendInfo_Floor(tempFriendID, tempClearStageIndex);
                    Main.m_FriendListManager.UpdateFriendInfo_PlayTime(tempFriendID, tempPlayTime);
                    Main.m_FriendListManager.UpdateFriendInfo_NickName(tempFriendID, tempNickName);
                }

                break;
        }

        return _Result;
    }

    /// <summary>
    /// Adds each weapon record to the inventory, then applies the equip string saved at login. The
    /// inventory must be filled before equip slots can point at its items.
    /// </summary>
    public string RES_GetWeaponItems(string _Result, string _text)
    {
        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "무기 아이템들 가져오기 실패");
                break;
            case "2":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "무기 아이템들 가져오기 실패");
                break;
            case "1":

                string[] tempDataString = _text.Split('&');
                string[][] tempDatas = new string[tempDataString.Length][];

                for (int i = 0; i < tempDataString.Length; i++)
                {
                    tempDatas[i] = tempDataString[i].Split('`');
                }
                for (int i = 0; i < tempDatas.Length - 1; i++)
                {
                    string tempWeaponName = tempDatas[i][0];//0
                    int tempWeaponIndex = int.Parse(tempDatas[i][1]);//1
                    string tempUniqueIndexString = tempDatas[i][2];//2
                    // Parsed with invariant culture so the decimal point is read the same on every
                    // locale.
                    float tempWeaponOptionValue = float.Parse(tempDatas[i][3], System.Globalization.CultureInfo.InvariantCulture);//3

					int tempGotchaWeaponType = int.Parse(tempDatas[i][4]);//4
                    Main.m_UserData.m_WeaponInven.AddWeaponItem(tempWeaponIndex, tempUniqueIndexString, tempWeaponOptionValue, tempGotchaWeaponType);
                }
                // Runs once after the loop, even if there were no records, so the equip string is
                // applied to whatever inventory exists.
                Main.m_UserData.m_UserEquipmentSlot.SetStringEquip( Main.m_UserData.m_EquipmentSlotDatas);

                break;
        }

        return _Result;
    }

    /// <summary>
    /// Code "1" updates gold and one item level. Codes "0", "6" and "7" add message boxes, and code
    /// "2" is only returned.
    /// </summary>
    public string RES_ItemLevelUp(string _Result, string _text)
    {
        switch (_Result)
        {
            case "0":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "아이템 레벨업 실패");
                break;
            case "2":
                break;
            case "1":
                string[] tempDataString = _text.Split('&');
                string[][] tempDatas = new string[tempDataString.Length][];

                for (int i = 0; i < tempDataString.Length; i++)
                {
                    tempDatas[i] = tempDataString[i].Split('`');
                }
                for (int i = 0; i < tempDatas.Length - 1; i++)
                {
                    Main.m_UserData.m_GoldController.SetValue(long.Parse(tempDatas[i][0]));

                    int tempItemIndex = int.Parse(tempDatas[i][1]);
                    int tempItemLv = int.Parse(tempDatas[i][2]);

                    // The server's index is checked against the level array, so an index out of
                    // range still updates gold but leaves the levels alone.
                    if (tempItemIndex >= 0 && tempItemIndex < Main.m_UserData.m_ItemsLevel.Length)
                        Main.m_UserData.m_ItemsLevel[tempItemIndex] = tempItemLv;
                }
                break;
            case "6":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "최대 레벨입니다.");
                break;
            case "7":
                Main.m_MessageBoxManager.Add_Message(EditMessageType.NorMessage, "골드가 부족합니다. 골드를 구매하시겠습니까?");
                break;
        }

        return _Result;
    }
   
    /// <summary>
    /// The reply has the form "action?code&amp;data". For "login?1&amp;a`b&amp;", the '&amp;' at 7
    /// gives the header "login?1", which splits into "login" and "1", and the data is "a`b&amp;". A
    /// reply with no '&amp;' or a header without exactly one '?' returns "0". The www of the last
    /// request must have finished first.
    /// </summary>
    public string ParseDownloadData()
    {
		int firstIndex = www.text.IndexOfAny(new char[] { '&' });
		if(firstIndex == -1)
		{
			return "0";
		}
		string splitedString = www.text.Substring(0 ,firstIndex);
        string[] dataSelectResult = splitedString.Split('?');
        if (dataSelectResult.Length != 2)
            return "0";

        string data = www.text.Substring(firstIndex + 1);

        // The action name chooses the handler, which gets the result code and the data and returns
        // the code. Some handlers live on other windows reached through Main.
        switch (dataSelectResult[0])
        {
            case "login":
                return RES_Login(dataSelectResult[1], data);
            case "otheruserinfo":
                return RES_OtherUserInfo(dataSelectResult[1], data);
            case "statupdate":
                return Main.m_StatWindow.RES_UpdateStat( dataSelectResult[1], data );
            case "exchangecoupon":
                return Main.m_CouponWindowManager.RES_CouponData(dataSelectResult[1], data);
            case "changelanguage":
                return Main.m_SelectLanguage.RES_ChangeLanguage(dataSelectResult[1], data);
            case "changeaccount":
                return Main.m_OptionWindow.RES_ChangeAccount(dataSelectResult[1], data);
            case "saveoptiondata":
                return Main.m_OptionWindow.RES_OptionData(dataSelectResult[1], data);
            case "createnickname":
                return Main.m_CreateNickName.RES_CreateName(dataSelectResult[1], data);
            case "getweaponitem":
                return RES_GetWeaponItems(dataSelectResult[1], data);
			case "buyjewel":
				return Main.m_GoldStoreWindow.RES_BuyJewel(dataSelectResult[1], data);
			case "buygold":
				return Main.m_GoldStoreWindow.RES_BuyGold(dataSelectResult[1], data);
            case "buychickencoupon":
                return Main.m_GoldStoreWindow.RES_BuyChickenCoupon(dataSelectResult[1], data);
            case "buyredbug":
                return Main.m_GoldStoreWindow.RES_BuyRedBug(dataSelectResult[1], data);
			//초콜릿 추가
            case "buyrainbowbug":
                return Main.m_GoldStoreWindow.RES_BuyRainbowBug(dataSelectResult[1], data);
            case "stageclear":
                return Main.m_StageResultWindow.RES_StageClear(dataSelectResult[1], data);

            case "questclear":
                return Main.m_QuestProcess.RES_QuestClear(dataSelectResult[1], data);
            case "score":
                return Main.m_ScoreWindow.RES_Score(dataSelectResult[1], data);
			case "getrandomitem":
                return Main.m_WeaponGetWindow.RES_GetRandomItem(dataSelectResult[1], data);
			case "getgotchaitem":
                return Main.m_ItemGotchaWindow.RES_GetGotchaItem(dataSelectResult[1], data);
			case "sellweapon":
				return Main.m_MyUnitWindow.RES_SellItem(dataSelectResult[1], data);
			case "setequip":
				return Main.m_UserData.m_UserEquipmentSlot.RES_SetEquip(dataSelectResult[1], data);
			case "weaponupgrade":
				return Main.m_MyUnitWindow.m_WeaponUpgradeWindow.RES_WeaponUpgrade(dataSelectResult[1], data);
            case "itemlevelup":
                return RES_ItemLevelUp(dataSelectResult[1], data);

        }

        // Reached only when no case matched. The unknown action name is logged and "0" is
        // returned, so callers treat it as a failure.
        Debug.Log(dataSelectResult[0]);


        return "0";
    }

    // Update is called once per frame
    void Update()
    {

    }
}
