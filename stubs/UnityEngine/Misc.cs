// Stand-in for the Unity engine: saved settings (in memory), random numbers, time and debug lines.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		// The max is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Debug
	{
		// Draws nothing: there is no renderer here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
