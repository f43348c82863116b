// Stand-in for the Unity engine (not rebuilt): vectors, colours, time and randomness.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return System.Math.Abs(f); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		/// <summary>From min up to, but never, max.</summary>
		public static int Range(int min, int max) { return source.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>The phone's browser and store are the host's: the address is printed.</summary>
		public static void OpenURL(string url) { System.Console.WriteLine("open " + url); }

		/// <summary>Ending the app is the host's: it is printed.</summary>
		public static void Quit() { System.Console.WriteLine("app: quit"); }
	}
}
