using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The Facebook sign-in: logs in through FB and starts the game login as that user, or, while the
/// option window links this account (OptionWindow.m_isChangeAccount), sends the link instead.
/// </summary>
public class InteractiveConsole : MonoBehaviour
{
	public void CallFBInit()
	{
		FB.Init(OnInitComplete);
	}

	void OnInitComplete()
	{
		FB.Login(OnLoginComplete);
	}

	/// <summary>
	/// A cancelled login brings the login window back, or just ends the link and frees the option
	/// window's buttons.
	/// </summary>
	void OnLoginComplete(bool _isLoggedIn)
	{
		if (Main.m_OptionWindow.m_isChangeAccount)
		{
			Main.m_OptionWindow.m_isChangeAccount = false;
			if (_isLoggedIn)
			{
				Main.m_LoginWindow.m_FacebookID = FB.UserId;
				Main.m_OptionWindow.StartCoroutine(Main.m_OptionWindow.SendChangeAccount(FB.UserId));
			}
			else
				Main.m_OptionWindow.m_isSendMessage = false;
			return;
		}

		if (_isLoggedIn == false)
		{
			Main.m_LoginWindow.m_isFaceBookLogin = false;
			Main.m_LoginWindow.OpenWindow();
			return;
		}

		Main.m_LoginWindow.m_FacebookID = FB.UserId;
		Main.m_LoginWindow.m_LoginID = FB.UserId;
		Main.m_LoginWindow.m_NickName = FB.UserName;
		Main.m_Lobby.ClickLogin();
	}

	public void CallFBInitLogOut()
	{
		FB.Logout();

		Main.m_LoginWindow.m_isFaceBookLogin = false;
		Main.m_LoginWindow.m_FacebookID = "-1";
		Main.m_FriendListManager.ClearList();
	}

	/// <summary>
	/// Adds the logged-in user's Facebook friends to the friend list.
	/// </summary>
	public IEnumerator GetFaceBookFriendList()
	{
		List<FBUser> Friends = FB.GetFriends();
		for (int i = 0; i < Friends.Count; ++i)
		{
			Main.m_FriendListManager.AddFriend(Friends[i].name, Friends[i].id);
		}
		yield break;
	}
}
