using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game server stand-in on a free loopback port and a fresh scene built by the player,
/// driven with the player's typed commands.
/// </summary>
public abstract class PlayerTest : IDisposable
{
	protected readonly GameServer.Server m_Server = new GameServer.Server();
	protected readonly string m_StartLog;

	protected PlayerTest()
	{
		int port = m_Server.Start(0);
		m_StartLog = Player.BuildScene("http://127.0.0.1:" + port + "/");
	}

	protected string Do(params string[] commands)
	{
		string said = "";
		foreach (string command in commands)
			said += Player.Execute(command);
		return said;
	}

	/// <summary>
	/// A user who has played before (language and nickname chosen) logs in as a guest; one that
	/// the test has added keeps the rest of its record.
	/// </summary>
	protected GameServer.UserRecord LoginToLobby()
	{
		GameServer.UserRecord user = m_Server.GetUser(OpenUDID.GetUDID()) ?? m_Server.AddUser(OpenUDID.GetUDID());
		user.m_Language = 1;
		user.m_NickName = "Tester";
		Do("click 1004", "wait 3");
		return user;
	}

	public void Dispose()
	{
		m_Server.Stop();
	}
}
