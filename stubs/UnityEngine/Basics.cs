// Stand-in for the Unity engine: the values, time, input and level of the scripts in src/.
// No rendering, no real physics; only what the scripts call, plus what the host needs to feed them.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public float sqrMagnitude => Dot(this, this);
		public Vector3 normalized => sqrMagnitude > 0 ? this * (1 / System.MathF.Sqrt(sqrMagnitude)) : zero;
		public static float Distance(Vector3 a, Vector3 b) => System.MathF.Sqrt((a - b).sqrMagnitude);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public override string ToString() => System.FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public enum KeyCode { W, S, A, D, Space, LeftControl, Pause }

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.Error.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The max is excluded.
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application
	{
		public static int loadedLevel;

		// There are no scenes here: loading a level only makes it the loaded one.
		public static void LoadLevel(int index) => loadedLevel = index;
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);

		public static bool GetButton(string buttonName) => GetKey(buttonName == "Jump" ? KeyCode.Space : KeyCode.LeftControl);

		public static float GetAxis(string axisName) => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
	}
}
