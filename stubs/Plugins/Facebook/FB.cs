// Stand-in for the Facebook sign-in service: the user and the friends come from settings (environment variables), no network.
using System;
using System.Collections.Generic;

public class FBUser
{
	public string id;
	public string name;
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string UserName { get; private set; }

	public static void Init(Action onInitComplete)
	{
		onInitComplete();
	}

	/// <summary>
	/// Logs in as the user of FB_USER_ID and FB_USER_NAME and answers true; with no FB_USER_ID set
	/// the login is cancelled and answers false.
	/// </summary>
	public static void Login(Action<bool> callback)
	{
		string id = Environment.GetEnvironmentVariable("FB_USER_ID");
		IsLoggedIn = !string.IsNullOrEmpty(id);
		UserId = IsLoggedIn ? id : null;
		UserName = IsLoggedIn ? (Environment.GetEnvironmentVariable("FB_USER_NAME") ?? string.Empty) : null;
		callback(IsLoggedIn);
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = null;
		UserName = null;
	}

	/// <summary>
	/// The logged-in user's friends from FB_FRIENDS ("id:name,id:name"); none when it is unset or
	/// nobody is logged in.
	/// </summary>
	public static List<FBUser> GetFriends()
	{
		List<FBUser> friends = new List<FBUser>();
		string setting = Environment.GetEnvironmentVariable("FB_FRIENDS");
		if (!IsLoggedIn || string.IsNullOrEmpty(setting))
			return friends;

		foreach (string entry in setting.Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = entry.Split(':', 2);
			friends.Add(new FBUser { id = parts[0].Trim(), name = parts.Length > 1 ? parts[1].Trim() : string.Empty });
		}
		return friends;
	}
}
