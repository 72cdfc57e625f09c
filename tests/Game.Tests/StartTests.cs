/*
 * Checks that with no input the game waits at LOGIN with the guest button shown and no exception
 * logged, and that "quit" requests the quit.
 */
using UnityEngine;
using Xunit;

public class StartTests : PlayerTest
{
	[Fact]
	public void StartReachesLoginWithTheLoginWindowOpen()
	{
		string shown = Do("show");
		Assert.Equal(LOBBYSTATE.LOGIN, Main.m_Lobby.GetState());
		Assert.Contains("1004 button", shown);
		Assert.DoesNotContain("[Exception]", m_StartLog + shown);
		Do("quit");
		Assert.True(Host.QuitRequested);
	}
}
