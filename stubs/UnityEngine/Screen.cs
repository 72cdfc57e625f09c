// Stand-in for the Unity engine (UnityEngine): Screen (size set by the host, 720 x 1280 by default) and SleepTimeout.
namespace UnityEngine
{
	public sealed class Screen
	{
		internal static int s_Width = 720, s_Height = 1280;

		public static int width => s_Width;
		public static int height => s_Height;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
