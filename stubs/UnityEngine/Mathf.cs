// Stand-in for UnityEngine.Mathf and UnityEngine.Random.
namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;

		public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
		public static int Abs(int value) { return System.Math.Abs(value); }
		public static float Abs(float value) { return System.Math.Abs(value); }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static float Cos(float f) { return (float)System.Math.Cos(f); }
	}

	public static class Random
	{
		/// <summary>
		/// For a given seed this System.Random gives other numbers than Unity's own generator does.
		/// </summary>
		static System.Random s_random = new System.Random();

		public static int seed
		{
			set { s_random = new System.Random(value); }
		}

		// max は含まない
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}

		// max も含む
		public static float Range(float min, float max)
		{
			return min + (float)s_random.NextDouble() * (max - min);
		}
	}
}
