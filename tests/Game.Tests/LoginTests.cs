/*
 * Covers the ways a login can go: a first guest through language, nickname and intro, a returning
 * guest whose stored record fills the client, Facebook, a stopped server, a server in maintenance,
 * and quitting. Tests that need a stored user add it under the device's UDID before clicking login
 * (1004), then check the lobby state and the client's or server's copy of the data.
 */
using System;
using UnityEngine;
using Xunit;

public class LoginTests : PlayerTest
{
	/// <summary>
	/// The UDID the guest login uses as the user id, so a record added under it is the one the
	/// login finds.
	/// </summary>
	string Device
	{
		get { return OpenUDID.GetUDID(); }
	}

	[Fact]
	public void FirstGuestLoginPlaysTheIntroThenReachesTheLobby()
	{
		// 8102 picks a language and 8104 confirms it; 8201 is the nickname field and 8203 sends
		// it, after which the intro starts.
		Do("click 1004", "wait 3", "click 8102", "click 8104", "wait 2", "type 8201 Bob", "click 8203", "wait 3");
		Assert.Equal(LOBBYSTATE.INTRO, Main.m_Lobby.GetState());
		// "show" returns a dump of the visible widgets, here the intro's first speech line.
		Assert.Contains("m_Speech label \"Welcome, hero.", Do("show"));

		// The intro moves one line per tap; the loop stops as soon as the state leaves INTRO, and
		// the cap of 30 taps keeps a stuck intro from hanging the test.
		for (int i = 0; i < 30 && Main.m_Lobby.GetState() == LOBBYSTATE.INTRO; i++)
			Do("drag 360,640");
		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());
		Assert.Equal("Bob", m_Server.GetUser(Device).m_NickName);
	}

	[Fact]
	public void ReturningGuestGoesStraightToTheLobbyWithTheServerRecord()
	{
		GameServer.UserRecord user = m_Server.AddUser(Device);
		user.m_Language = 1;
		user.m_NickName = "Tester";
		user.m_Gold = 4321;
		user.m_LastClearFloor = 3;
		// The stars are stored in stage order, so the second entry (2) becomes the star cost of
		// stage table 1.
		user.m_StageStars.AddRange(new[] { 3, 2, 1 });
		user.m_Options = "0,1";
		user.m_RainbowBugs = 7;

		Do("click 1004", "wait 3");

		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());
		UserData data = Main.m_UserData;
		Assert.Equal("Tester", data.m_UserInfo.m_NickName);
		Assert.Equal(Device, data.m_UserInfo.m_ID);
		Assert.Equal(4321, data.m_GoldController.GetValue());
		Assert.Equal(3, data.m_LastClearStageIndex);
		Assert.Equal(2, Main.m_GameTableManager.Find_SST_Table(1).m_StarCost);
		Assert.Equal("0,1", data.m_OptionDataServerData);
		// ServerState 1 is the value the login accepts; the maintenance test sets 0 to be refused.
		Assert.Equal(1, data.m_MaintenanceStruct.ServerState);
		Assert.Equal(7, data.m_RainbowBugItemController.GetValue());
		// No notice label is shown, so the login raised no error.
		Assert.DoesNotContain("9202 label", Do("show"));
	}

	[Fact]
	public void LoginWithTheServerDownReopensTheLoginWindow()
	{
		// With the server stopped the login fails and the login window is opened again.
		m_Server.Stop();
		string shown = Do("click 1004", "wait 3", "show");
		Assert.Equal(LOBBYSTATE.LOGIN, Main.m_Lobby.GetState());
		Assert.Contains("1004 button", shown);
	}

	[Fact]
	public void FacebookLoginLogsInAsTheSignInUserAndLoadsTheFriends()
	{
		GameServer.UserRecord me = m_Server.AddUser("fb77");
		me.m_Language = 1;
		me.m_NickName = "Fay";
		GameServer.UserRecord pal = m_Server.AddUser("pal-device");
		pal.m_FacebookID = "fb88";
		pal.m_NickName = "PalNick";
		pal.m_LastClearFloor = 4;
		// The signed-in Facebook user is fb77, which matches the record stored under "fb77".
		Environment.SetEnvironmentVariable("FB_USER_ID", "fb77");
		Environment.SetEnvironmentVariable("FB_USER_NAME", "Fay");
		Environment.SetEnvironmentVariable("FB_FRIENDS", "fb88:Pal");
		try
		{
			Do("click 1001", "wait 5");
		}
		finally
		{
			Environment.SetEnvironmentVariable("FB_USER_ID", null);
			Environment.SetEnvironmentVariable("FB_USER_NAME", null);
			Environment.SetEnvironmentVariable("FB_FRIENDS", null);
		}

		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());
		Assert.Equal("fb77", Main.m_UserData.m_UserInfo.m_ID);
		// The server stores the Facebook id on the record it logged in.
		Assert.Equal("fb77", me.m_FacebookID);
		FriendData friend = Assert.Single(Main.m_FriendListManager.m_FriendList);
		// The friend's name comes from the server record (PalNick), not from the Facebook list
		// (Pal), and its current floor is one above its last cleared: 4 + 1 = 5.
		Assert.Equal("PalNick", friend.m_UserName);
		Assert.Equal(5, friend.m_CurFloor);
	}

	[Fact]
	public void ChosenLanguageReachesTheServerAndPicksTheTableColumn()
	{
		GameServer.UserRecord user = m_Server.AddUser(Device);
		user.m_NickName = "Tester";

		Do("click 1004", "wait 3", "click 8104", "wait 1");
		// Confirming without choosing a language leaves the server's language at -1 and the game
		// in LOGIN.
		Assert.Equal(-1, user.m_Language);
		Assert.Equal(LOBBYSTATE.LOGIN, Main.m_Lobby.GetState());

		// 8103 picks language 2, and confirming sends it.
		Do("click 8103", "click 8104", "wait 3");
		Assert.Equal(2, user.m_Language);
		Assert.Equal(LOBBYSTATE.LOBBY, Main.m_Lobby.GetState());
		// With language 2, error text 516 is read from that column; under language 1 the tables
		// test reads the English text for the same id.
		Assert.Equal("ゲームを終了しますか?", ErrorList.GetErrorText(516));
	}

	[Fact]
	public void NicknameIsCreatedAfterAnEmptyAndATakenOneAreRefused()
	{
		// Another user already holds "Bob", so that name must be refused.
		m_Server.AddUser("someone").m_NickName = "Bob";
		m_Server.AddUser(Device).m_Language = 1;

		// "type 8201" with no text submits an empty name, which is refused and leaves the stored
		// nickname empty.
		Do("click 1004", "wait 3", "type 8201", "click 8203", "wait 1");
		Assert.Equal("", m_Server.GetUser(Device).m_NickName);

		string shown = Do("type 8201 Bob", "click 8203", "wait 2", "show");
		Assert.Contains("9202 label \"That name is already taken.\"", shown);
		Assert.Equal("", m_Server.GetUser(Device).m_NickName);

		// 9203 closes the "taken" notice before the next name is typed; "Bobby" is free, so it is
		// stored on both sides and the intro starts.
		Do("click 9203", "type 8201 Bobby", "click 8203", "wait 2");
		Assert.Equal("Bobby", m_Server.GetUser(Device).m_NickName);
		Assert.Equal("Bobby", Main.m_UserData.m_UserInfo.m_NickName);
		Assert.Equal(LOBBYSTATE.INTRO, Main.m_Lobby.GetState());
	}

	[Fact]
	public void ServerWithNoEntryShowsTheMaintenanceExit()
	{
		GameServer.UserRecord user = m_Server.AddUser(Device);
		// A server state of 0 makes the login show the maintenance notice, whose confirm quits.
		user.m_ServerState = 0;
		user.m_Language = 1;
		user.m_NickName = "Tester";

		string shown = Do("click 1004", "wait 3", "show");
		Assert.Contains("9202 label \"The server is under maintenance.\"", shown);
		Do("click 9203");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void EscapeAsksToQuitAndConfirmQuits()
	{
		LoginToLobby();
		// Escape only asks; the quit is requested by the confirm.
		string shown = Do("key Escape", "show");
		Assert.Contains("9202 label \"Quit the game?\"", shown);
		Assert.False(Host.QuitRequested);
		Do("click 9203");
		Assert.True(Host.QuitRequested);
	}
}
