// Stand-in for the community EncryptedPlayerPrefs script: plain PlayerPrefs strings, no encryption.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	/// <summary>
	/// The secret keys the callers set; nothing is encrypted with them here.
	/// </summary>
	public static string[] keys;

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
	}
}
