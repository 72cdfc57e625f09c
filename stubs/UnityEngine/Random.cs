// Stand-in for the Unity engine (UnityEngine): Random, on System.Random with a seed the host sets.
namespace UnityEngine
{
	public sealed class Random
	{
		internal static System.Random s_Random = new System.Random(0);

		public static float value => (float)s_Random.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max <= min ? min : s_Random.Next(min, max);
	}
}
