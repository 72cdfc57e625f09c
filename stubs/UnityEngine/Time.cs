// Stand-in for the Unity engine (UnityEngine): Time, simulated: each frame is a fixed step of 1/30 s times timeScale.
namespace UnityEngine
{
	public sealed class Time
	{
		internal const float Step = 1f / 30f;
		internal static double s_Time, s_FixedTime, s_RealTime;
		internal static float s_DeltaTime;
		internal static bool s_InFixedUpdate;

		public static float time => (float)(s_InFixedUpdate ? s_FixedTime : s_Time);
		public static float deltaTime => s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup => (float)s_RealTime;
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			s_Time = s_FixedTime = s_RealTime = 0;
			s_DeltaTime = 0f;
			s_InFixedUpdate = false;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}

		internal static void BeginFrame()
		{
			frameCount++;
			s_DeltaTime = Step * timeScale;
			s_Time += s_DeltaTime;
			// Real time also moves by the fixed step here, not by the wall clock as in Unity.
			s_RealTime += Step;
		}
	}
}
