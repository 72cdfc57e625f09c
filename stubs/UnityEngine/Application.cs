// Stand-in for the Unity engine (UnityEngine): Application (Quit sets the host's quit flag; scenes are not loaded) and the Unity 4 iPhoneSettings.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public sealed class Application
	{
		internal static bool s_Quit;
		internal static string s_LoadedLevelName = "";

		public static bool isPlaying => true;
		public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-persistent-data")).FullName;
		public static string loadedLevelName => s_LoadedLevelName;
		public static void Quit() { s_Quit = true; }

		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			s_LoadedLevelName = name;
		}
	}

	public sealed class iPhoneSettings
	{
		// A device id that stays the same on one machine (40 hex digits, as an iOS UDID).
		public static string uniqueIdentifier => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
		public static iPhoneNetworkReachability internetReachability => iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }
}
