/*
 * Tests buying, selling and upgrading through the lobby windows, each checking the client's gold,
 * jewels and inventory against the server record, so that a change made on only one side fails.
 * Rows that share a prefab have no ids of their own, so they are reached as components (StoreRow,
 * Row) and pressed with Tap, which logs what the click causes; widgets that do have ids are
 * clicked through Do. Starting values used in the checks are 10000 gold and 100 jewels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby's shops and the player's things: the gacha (J12), the gold store (J13), my units'
/// weapons (J14) and the quests (J15).
/// </summary>
public class ShopTests : PlayerTest
{
	/// <summary>
	/// A tap on one of several rows of the same kind (a clone of a row prefab), as "click" does;
	/// returns what the game logged.
	/// </summary>
	string Tap(Component _Button)
	{
		// Gathers the lines logged during the click itself; the wait's lines come back from Do.
		string said = "";
		System.Action<string> log = line => said += line + "\n";
		// A hidden or pooled row would take the message with no visible effect, so the test fails
		// here instead.
		Assert.True(_Button.gameObject.activeInHierarchy);
		// The handler is attached only around SendMessage, so only lines caused by this click are
		// caught, and it is removed before the wait.
		Host.Log += log;
		_Button.SendMessage("OnClick");
		Host.Log -= log;
		return said + Do("wait 1");
	}

	BuyGoldSlot StoreRow(string _GoogleCode)
	{
		// Pooled rows that are not shown are skipped, and First throws if no shown row has this
		// store code.
		return Object.FindObjectsOfType<BuyGoldSlot>().First(s => s.gameObject.activeInHierarchy && s.m_pSHT.googlecode == _GoogleCode);
	}

	static WeaponInvenSlot Row(string _UniqueIndex)
	{
		// FindWeaponItem gives null for a weapon that is not in the inventory, so this must not be
		// called for one already sold.
		return Main.m_UserData.m_WeaponInven.FindWeaponItem(_UniqueIndex).m_pWeaponInvenSlot;
	}

	static void AddWeapon(GameServer.UserRecord _User, int _WeaponIndex, string _UniqueIndex)
	{
		// Every weapon starts with option value 20, which the upgrade check builds on.
		_User.m_Weapons.Add(new GameServer.UserRecord.Weapon { m_WeaponIndex = _WeaponIndex, m_UniqueIndex = _UniqueIndex, m_OptionValue = 20 });
	}

	static string NoticeText()
	{
		return NGUI_IDManager.FindInID<UILabel>(9202).text;
	}

	[Fact]
	public void GachaDrawWithGoldGivesThePickedWeapon()
	{
		GameServer.UserRecord user = LoginToLobby();
		string said = Do("click 7006", "click 9205", "wait 3", "click 9610", "wait 1");

		Assert.DoesNotContain("Exception", said);
		Assert.Single(user.m_Weapons);
		WeaponItem weapon = Assert.Single(Main.m_UserData.m_WeaponInven.m_WeaponInven);
		Assert.Equal(user.m_Weapons[0].m_UniqueIndex, weapon.m_UniqueIndex);
		Assert.Equal(user.m_Weapons[0].m_WeaponIndex, weapon.m_pWPT.weapon_id);
		Assert.Same(weapon.m_pWPT, NGUI_IDManager.FindInID<StageClearObtainedItemICon>(9610).m_WeaponIcon.m_pWeaponItem.m_pWPT);
		// The draw costs the gacha price out of the starting 10000, and the server's gold must
		// match.
		Assert.Equal(10000 - CommonFuctions.m_iYabawePrice, Main.m_UserData.m_GoldController.GetValue());
		Assert.Equal(user.m_Gold, Main.m_UserData.m_GoldController.GetValue());
		// The chest's open animation ends: the cards are revealed and the end buttons show.
		Assert.Equal(ErrorList.GetErrorText(207), NGUI_IDManager.FindInID<UILabel>(9605).text);
	}

	[Fact]
	public void StoreSellsGoldAndCouponsForJewels()
	{
		GameServer.UserRecord user = LoginToLobby();
		Do("click 7002");
		int coupons = Main.m_UserData.m_ChickenCouponManager.m_iChickenCoupon;
		// The gold row is the second on the screen, the coupon row the third.
		string said = Do("drag 560,640", "drag 360,440");

		Assert.DoesNotContain("Exception", said);
		// 10000 + 5000 gold and 100 − 15 jewels for the two purchases together, with the server
		// agreeing.
		Assert.Equal(15000, Main.m_UserData.m_GoldController.GetValue());
		Assert.Equal(85, Main.m_UserData.m_JewelController.GetValue());
		Assert.Equal(coupons + 5, Main.m_UserData.m_ChickenCouponManager.m_iChickenCoupon);
		Assert.Equal(15000, user.m_Gold);
		Assert.Equal(85, user.m_Jewel);
	}

	[Fact]
	public void PurchasesWithoutTheMoneyAreRefused()
	{
		GameServer.UserRecord user = m_Server.AddUser(OpenUDID.GetUDID());
		// One gold short of the draw price and four jewels, less than the coupon row costs.
		user.m_Gold = CommonFuctions.m_iYabawePrice - 1;
		user.m_Jewel = 4;
		LoginToLobby();

		Do("click 7006", "click 9205", "wait 3");
		Assert.Equal(ErrorList.GetErrorText(116), NoticeText());
		// No drawn card holds a weapon, so nothing was handed out.
		Assert.DoesNotContain(Object.FindObjectsOfType<StageClearObtainedItemICon>(), c => c.m_WeaponIcon.m_pWeaponItem != null);

		Do("click 7002");
		Tap(StoreRow("coupon_5"));
		Assert.Equal(ErrorList.GetErrorText(105), NoticeText());
		Assert.Equal(4, user.m_Jewel);
		Assert.Equal(4, Main.m_UserData.m_JewelController.GetValue());
	}

	[Fact]
	public void RealMoneyPurchaseLeftUnpaidBuysNothing()
	{
		GameServer.UserRecord user = LoginToLobby();
		Do("click 7002");
		string said = Tap(StoreRow("jewel_10"));

		// The real-money purchase is logged as not paid, and the jewels stay at 100 on both sides.
		Assert.Contains("not paid", said);
		Assert.Equal(100, Main.m_UserData.m_JewelController.GetValue());
		Assert.Equal(100, user.m_Jewel);
	}

	[Fact]
	public void WeaponIsEquippedSoldAndUpgraded()
	{
		GameServer.UserRecord user = m_Server.AddUser(OpenUDID.GetUDID());
		AddWeapon(user, 101, "1");
		AddWeapon(user, 102, "2");
		AddWeapon(user, 101, "3");
		AddWeapon(user, 101, "4");
		LoginToLobby();
		string said = Do("click 7004", "wait 1");
		Assert.Equal(4, Main.m_UserData.m_WeaponInven.m_WeaponInven.Count);

		// Tapping weapon 1's button equips it as the knight's sword, the first of the nine slots
		// in the equip string.
		said += Tap(Row("1").m_ButtonObjRoot.transform);
		Assert.Equal("1", Main.m_UserData.m_UserEquipmentSlot.GetSettingWeaponItem(ARMYTYPE.KNIGHT, EquipSlotType.SWORD).m_UniqueIndex);
		Assert.Equal("1,-1,-1,-1,-1,-1,-1,-1,-1", user.m_Equip);

		// Weapon 2 sells for 200, so the gold becomes 10000 + 200 = 10200.
		Assert.Equal("[00FF37]200 [fff200]G", Row("2").m_SellPriceLabel.text);
		said += Tap(Row("2").m_SellPriceLabel);
		Assert.Null(Main.m_UserData.m_WeaponInven.FindWeaponItem("2"));
		Assert.Equal(10200, Main.m_UserData.m_GoldController.GetValue());

		// 9520 opens the upgrade, where weapons 3 and 4 are checked as material and 9542 merges
		// them into weapon 1.
		said += Do("click 9520");
		said += Tap(Row("3").m_CheckBox) + Tap(Row("4").m_CheckBox);
		said += Do("click 9542");
		WeaponItem upgraded = Assert.Single(Main.m_UserData.m_WeaponInven.m_WeaponInven);
		// Each merged weapon adds 46 to the starting 20: 20 + 2 × 46 = 112, with the merge count
		// at 2.
		Assert.Equal(20 + 2 * 46, upgraded.m_MultipleAddValue);
		Assert.Equal(2, upgraded.m_MergeCnt);
		// The merge costs 2000 gold: 10200 − 2000 = 8200, and the server holds the same gold and
		// only the one weapon.
		Assert.Equal(10200 - 20 * 100, Main.m_UserData.m_GoldController.GetValue());
		Assert.Equal(user.m_Gold, Main.m_UserData.m_GoldController.GetValue());
		Assert.Single(user.m_Weapons);
		Assert.DoesNotContain("Exception", said);
	}

	[Fact]
	public void QuestTakenEarlierIsDoneInTheLobbyAndItsRewardClaimed()
	{
		GameServer.UserRecord user = m_Server.AddUser(OpenUDID.GetUDID());
		// Each pair is quest:state; quest 3 is stored as taken (1), and quest 1 as -1, the state a
		// claimed quest reaches.
		user.m_QuestState = "1:-1,2:0,3:1";
		LoginToLobby();
		QuestTable quest = Main.m_GameTableManager.Find_QST_Table(3);

		// A gacha draw is what completes quest 3.
		string said = Do("click 7006", "click 9205", "wait 3");
		Assert.True(Main.m_QuestProcess.isCompleteQuest(quest));
		Assert.True(Main.m_QuestListWindow.GetExistCompleteQuest());

		// 7009 opens the quest list; the reward button is clicked by its object name, and 9218
		// confirms the claim.
		said += Do("click 7009", "click m_GetRewardBtnRoot", "click 9218", "wait 1");
		Assert.Equal(-1, quest.m_QuestState);
		Assert.Contains(3, user.m_ClaimedQuests);
		// The claim adds 300 gold to the starting 10000, on the client and on the server.
		Assert.Equal(10000 + 300, Main.m_UserData.m_GoldController.GetValue());
		Assert.Equal(user.m_Gold, Main.m_UserData.m_GoldController.GetValue());
		Assert.Equal("F.3", NGUI_IDManager.FindInID<UILabel>(9051).text);
		Assert.False(Main.m_QuestListWindow.GetExistCompleteQuest());
		Assert.DoesNotContain("Exception", said);

		// Quest 2, an item quest taken next, gets the row quest 3 had, with its required item shown.
		QuestTable itemQuest = Main.m_GameTableManager.Find_QST_Table(2);
		// The state is set directly and the window redrawn, to check that the freed row is reused
		// by the next quest.
		itemQuest.m_QuestState = 1;
		Main.m_QuestListWindow.UpdateWindow();
		QuestListSlot row = Object.FindObjectsOfType<QuestListSlot>().Single(s => s.m_isUse);
		Assert.Same(itemQuest, row.m_pQST);
		Assert.True(row.m_RequiredItemUI.gameObject.activeSelf);
	}

	[Fact]
	public void QuestOfferedBeforeThePuzzleIsTaken()
	{
		LoginToLobby();
		QuestTable quest = Main.m_GameTableManager.Find_QST_Table(1);
		// The tower slot of floor 1 is tapped to select it, and 7720 enters its stage.
		Tap(Object.FindObjectsOfType<TowerSlot>().First(s => s.m_pSST != null && s.m_pSST.m_Floor == 1));
		Do("click 7720", "wait 3");
		// The floor's talk, a tap a line.
		for (int i = 0; i < 10 && Main.m_Stage.GetState() == GAMEROOMSTATE.READY; i++)
			Do("drag 360,640");
		Assert.Equal(GAMEROOMSTATE.STARTQUEST, Main.m_Stage.GetState());
		// The offer shows the title of the quest that starts on floor 1.
		Assert.Equal(quest.QuestTitle, NGUI_IDManager.FindInID<UILabel>(9213).text);

		// Accepting with 9218 sets the quest to taken and starts the puzzle.
		Do("click 9218");
		Assert.Equal(1, quest.m_QuestState);
		Assert.Equal(GAMEROOMSTATE.PUZZLE, Main.m_Stage.GetState());
	}

	[Fact]
	public void QuestStateReadAtLoginIsWrittenBackWithARequest()
	{
		GameServer.UserRecord user = m_Server.AddUser(OpenUDID.GetUDID());
		user.m_QuestState = "1:-1,2:3,3:0";
		LoginToLobby();
		Assert.Equal(-1, Main.m_GameTableManager.Find_QST_Table(1).m_QuestState);
		Assert.Equal(3, Main.m_GameTableManager.Find_QST_Table(2).m_QuestState);
		// The server's copy is cleared, so what it holds after the purchase can only have come
		// with that request.
		user.m_QuestState = string.Empty;

		Do("click 7002");
		Tap(StoreRow("coupon_5"));
		Assert.Equal("1:-1,2:3,3:0", user.m_QuestState);
	}
}
