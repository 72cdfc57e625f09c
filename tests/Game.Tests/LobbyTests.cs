/*
 * Each test stores a user record on the in-process server, logs in as that device's guest, drives
 * the lobby with Do commands (clicks on widget ids, drags on screen points, waits) and then checks
 * both the client state reached through Main and what the server record now holds. Widgets are
 * looked up by their NGUI_IDManager id: 9202 is the notice label and 9203 its confirm button in
 * every test. The checks on the server record come after the close or confirm click that sends the
 * change, as in the option, stat and coupon tests.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby, part A: the tower, options, stat upgrades, score, coupons and the challenge entry.
/// </summary>
public class LobbyTests : PlayerTest
{
	/// <summary>
	/// Reads the current text of the UILabel registered under the id; most tests pass 9202 to read
	/// the notice.
	/// </summary>
	static string Label(int id)
	{
		return NGUI_IDManager.FindInID<UILabel>(id).text;
	}

	/// <summary>
	/// Holds the text the login commands returned, so a test can check the login itself for logged
	/// exceptions.
	/// </summary>
	string m_LoginLog;

	/// <summary>
	/// LoginToLobby, with the stored user first set up as the test needs.
	/// </summary>
	GameServer.UserRecord LoginToLobby(Action<GameServer.UserRecord> setUp)
	{
		// The record is keyed by this device's UDID, the same id the guest login uses, and giving
		// it a language and a nickname lets the login skip the language choice and the nickname
		// step and go straight to the lobby.
		GameServer.UserRecord user = m_Server.AddUser(OpenUDID.GetUDID());
		user.m_Language = 1;
		user.m_NickName = "Tester";
		// setUp runs after these defaults, so a test can override them, and before the login, so
		// the client reads the changed values.
		setUp(user);
		// 1004 is the guest login button, and the three-second wait lets the login requests and
		// the move to the lobby finish.
		m_LoginLog = Do("click 1004", "wait 3");
		return user;
	}

	/// <summary>
	/// Projects the slot's world position through the UI camera and formats it as "x,y" for a drag
	/// command; the invariant culture keeps a decimal point, because a decimal comma would add a
	/// third comma-separated number.
	/// </summary>
	static string ScreenPoint(TowerSlot slot)
	{
		Vector3 p = UICamera.currentCamera.WorldToScreenPoint(slot.transform.position);
		return string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.x, p.y);
	}

	[Fact]
	public void TowerGoesToTheCurrentFloorAndAFloorIsDraggedAndTapped()
	{
		// With floor 5 cleared, the current floor the tower later goes to is 6.
		LoginToLobby(u => { u.m_LastClearFloor = 5; u.m_SkyTime = 50; });
		Assert.DoesNotContain("[Exception]", m_LoginLog);
		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());
		Assert.Equal(TowerState.IDLE, Main.m_TowerWindowManager.m_TowerState);
		// At login the tower is still at -2 with only the first floor's clone under the slot root,
		// so the move to floor 6 is shown to come from button 7008.
		Assert.Equal(-2, Main.m_TowerManager.GetCurFloor());
		Assert.NotNull(Main.m_TowerManager.m_trTowerSlotRoot.Find("1Floor(Clone)"));
		Assert.Equal("Day 2, hour 2", Label(8003));

		// The current floor is the one above the last cleared; from floor 6 up the birds fly.
		Vector3 bird = NGUI_IDManager.FindInID<Transform>(7020).localPosition;
		// The five-second wait gives the tower time to finish travelling to floor 6.
		Do("click 7008", "wait 5");
		Assert.Equal(6, Main.m_TowerManager.GetCurFloor());
		TowerSlot floor6 = Main.m_TowerManager.m_TowerSlots.Find(s => s.m_FloorNum == 6 && s.m_Enable);
		Assert.Equal("6", floor6.m_FloorNumLabel.text);
		Assert.Equal(6, floor6.m_pSST.m_Floor);
		Assert.NotEqual(bird, NGUI_IDManager.FindInID<Transform>(7020).localPosition);

		// One finger drags the tower two floors' height; on release it settles on a floor.
		Vector3 p = UICamera.currentCamera.WorldToScreenPoint(floor6.transform.position);
		// The end point is 372 screen pixels above floor 6, since the drag goes up to move the
		// tower down; repeating it holds the finger still there for the remaining steps, so the
		// release comes without leftover motion.
		string to = string.Format(CultureInfo.InvariantCulture, " {0},{1}", p.x, p.y + 372);
		Do("drag " + ScreenPoint(floor6) + to + to + to + to + to + to + to + to + to + to);
		Assert.Equal(4, Main.m_TowerManager.GetCurFloor());
		// After settling on floor 4 the slot root sits at exactly -558, which shows the tower
		// snapped to a floor and did not stop between two.
		Assert.Equal(-558f, Main.m_TowerManager.m_trTowerSlotRoot.localPosition.y);

		// A tap on floor 3 selects it for the stage intro and leaves the tower on its floor.
		TowerSlot floor3 = Main.m_TowerManager.m_TowerSlots.Find(s => s.m_FloorNum == 3 && s.m_Enable);
		// A drag with a single point is a tap at floor 3's screen position.
		Do("drag " + ScreenPoint(floor3));
		// The tap changes only the selected slot; GetCurFloor stays 4, so the tower did not move.
		Assert.Same(floor3, Main.m_TowerManager.GetCurFloorSlot());
		Assert.Equal(4, Main.m_TowerManager.GetCurFloor());
	}

	[Fact]
	public void OptionsChangedAreSavedToTheServerOnClose()
	{
		GameServer.UserRecord user = LoginToLobby();
		// 7005 opens the options, 8310 switches the BGM off and 8301 closes the window, and
		// closing is what writes the options to the server.
		Do("click 7005", "click 8310", "click 8301");
		Assert.False(Main.m_OptionWindow.GetBGMSoundEnable());
		Assert.Equal("ui_option_off", NGUI_IDManager.FindInID<UISprite>(8310).spriteName);
		// "0,1" is also the option string the returning-guest login test stores, so it round-trips
		// through the server.
		Assert.Equal("0,1", user.m_Options);
	}

	[Fact]
	public void StatUpgradeIsSentAndTheNextRefusedForWantOfGold()
	{
		// With 700 gold the first upgrade leaves 200 (700 − 500), and the second costs more than
		// that.
		GameServer.UserRecord user = LoginToLobby(u => { u.m_Gold = 700; });

		Do("click 7010", "click 8430");
		Assert.Equal(200, Main.m_UserData.m_GoldController.GetValue());
		Assert.Equal("1/5", NGUI_IDManager.FindInID<StatUpgradeSlot>(8430).m_CurStatCntLabel.text);
		// The refused upgrade raises only the notice; the stat point stays 1 and the gold stays at
		// 200.
		Do("click 8430");
		Assert.Equal("Not enough gold.", Label(9202));
		Assert.Equal(1, Main.m_GameTableManager.Find_LUT_Table(0).m_CurStatPoint);

		// 8401 closes the window, and only then do the stat string and the gold reach the server
		// record.
		Do("click 8401");
		Assert.StartsWith("1,0,", user.m_StatString);
		Assert.Equal(200, user.m_Gold);
	}

	[Fact]
	public void ScoreRowsListEveryoneAndTheFacebookFriends()
	{
		// This test logs in through Facebook, so it stores the records itself rather than calling
		// LoginToLobby.
		GameServer.UserRecord me = m_Server.AddUser("fb77");
		me.m_Language = 1;
		me.m_NickName = "Fay";
		GameServer.UserRecord pal = m_Server.AddUser("pal-device");
		pal.m_FacebookID = "fb88";
		pal.m_NickName = "Pal";
		pal.m_LastClearFloor = 7;
		pal.m_SkyTime = 48;
		// The Facebook login reads the signed-in id and the friends from these variables, each
		// friend given as "id:name".
		Environment.SetEnvironmentVariable("FB_USER_ID", "fb77");
		Environment.SetEnvironmentVariable("FB_FRIENDS", "fb88:Pal");
		try
		{
			Do("click 1001", "wait 5");
		}
		finally
		{
			// The variables are cleared in finally even if the login throws, so no other test logs
			// in with them.
			Environment.SetEnvironmentVariable("FB_USER_ID", null);
			Environment.SetEnvironmentVariable("FB_FRIENDS", null);
		}

		Do("click 7003", "wait 1");
		ScoreSlot first = NGUI_IDManager.FindInID<ScoreSlot>(9020), second = NGUI_IDManager.FindInID<ScoreSlot>(9021);
		// Pal, with floor 7 cleared, ranks above Fay, who has cleared none.
		Assert.Equal("Pal", first.m_UserIDLabel.text);
		Assert.Equal("Floor 7", first.m_FloorNumLabel.text);
		Assert.Equal("2 hours", first.m_PlayTimeLabel.text);
		Assert.Equal("2", second.m_RankNumLabel.text);
		Assert.Equal("Fay", second.m_UserIDLabel.text);
		// With only two users the third row (9022) stays hidden.
		Assert.False(NGUI_IDManager.FindInID<ScoreSlot>(9022).gameObject.activeSelf);

		// The friend tab lists the Facebook friends with the floor they cleared.
		Do("click 9011");
		// The friend tab fills rows under 9008 with no ids of their own, so the row is found as a
		// child component.
		ScoreSlot friend = NGUI_IDManager.FindInID<Transform>(9008).GetComponentInChildren<ScoreSlot>();
		Assert.Equal("Pal", friend.m_UserIDLabel.text);
		Assert.Equal("Floor 7", friend.m_FloorNumLabel.text);
		Assert.True(NGUI_IDManager.FindInID<Transform>(9003).gameObject.activeSelf);
	}

	[Fact]
	public void CouponPiecesAreExchangedThroughTheNotice()
	{
		// Each of the three piece kinds is at least 1, so an exchange is possible and the focus
		// marker shows.
		GameServer.UserRecord user = LoginToLobby(u => { u.m_CouponData = new[] { 2, 3, 1 }; });
		Assert.True(Main.m_TowerWindowManager.m_CouponFocusObj.activeSelf);

		Do("click 7011");
		Assert.Equal("Trade your pieces for coupons?", Label(9202));
		Do("click 9203", "wait 1");
		// One coupon is added to the 5 a new user starts with (5 + 1 = 6), and each piece count
		// drops by one: 2,3,1 becomes 1,2,0.
		Assert.Equal(6, user.m_Coupons);
		Assert.Equal("1,2,0", user.CouponDataString());
		Assert.Equal(6, Main.m_UserData.m_ChickenCouponManager.m_iChickenCoupon);
		Assert.Equal("You got 1 coupons!", Label(9202));
		Assert.Equal("x 0", NGUI_IDManager.FindInID<ChickenCouponCntSlot>(8704).m_CouponCntLabel.text);

		// With a material used up there is nothing to exchange.
		Do("click 8710");
		Assert.False(Main.m_TowerWindowManager.m_CouponFocusObj.activeSelf);
		Do("click 7011");
		Assert.Equal("You need more pieces.", Label(9202));
	}

	[Fact]
	public void ChickenCouponsRefillOnePerTenMinutesUpToFive()
	{
		LoginToLobby(u => { u.m_CouponTimeCnt = 2; u.m_CouponRespawnTime = 1795f; });
		ChickenCouponManager coupons = Main.m_UserData.m_ChickenCouponManager;
		// After login the count stands at 4, and label 6142 counts down to the next coupon with
		// under a minute left.
		Assert.Equal(4, coupons.m_iChickenCouponTimeCnt);
		Assert.StartsWith("00:0", Label(6142));
		Assert.True(NGUI_IDManager.FindInID<UILabel>(6142).gameObject.activeSelf);

		// Ten seconds on, the fifth coupon has come and the countdown has restarted near ten
		// minutes, but at the cap of five label 6142 is hidden.
		Do("wait 10");
		Assert.Equal(5, coupons.m_iChickenCouponTimeCnt);
		Assert.StartsWith("09:5", Label(6142));
		Assert.False(NGUI_IDManager.FindInID<UILabel>(6142).gameObject.activeSelf);
	}

	[Fact]
	public void ChallengeIsEnteredWithACouponFromTheNotice()
	{
		LoginToLobby();
		Do("click 7017");
		// The notice asks before entering, and 9203 confirms it.
		Assert.Contains("50", Label(9202));
		Do("click 9203");
		// Entering spends one of the 5 starting coupons (5 − 1 = 4), and the stage loaded is the
		// one whose floor is -1.
		Assert.Equal(4, Main.m_UserData.m_ChickenCouponManager.m_iChickenCoupon);
		Assert.Equal(-1, Main.m_Stage.GetCurStageTable().m_Floor);
		Assert.Equal(LOBBYSTATE.STAGE, Main.m_Lobby.GetState());
	}

	[Fact]
	public void ChallengeIsRefusedWithoutACoupon()
	{
		// With no coupons the confirm is refused by a notice and the lobby stays open.
		LoginToLobby(u => { u.m_Coupons = 0; });
		Do("click 7017", "click 9203");
		Assert.Equal("You have no coupon.", Label(9202));
		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());
	}
}
