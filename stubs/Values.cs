// Stand-in for the Unity engine's value types and services (namespace UnityEngine): vectors,
// rotations kept as Euler angles, colours, rects, Mathf, Random, Time, Screen, Debug, Input,
// PlayerPrefs (in memory) and Application. The host sets Screen.width/height and
// Application.dataPath, presses keys with Input.Press(key) for the next frame, and reads the
// addresses opened in Application.openedURLs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator *(float _d, Vector3 _a) { return _a * _d; }
		public static Vector3 operator /(Vector3 _a, float _d) { return _a * (1f / _d); }
	}

	/// <summary>
	/// A rotation kept as its Euler angles in degrees, from 0 to 360.
	/// </summary>
	public struct Quaternion
	{
		private Vector3 angles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public Vector3 eulerAngles { get { return angles; } }

		public static Quaternion Euler(float _x, float _y, float _z)
		{
			return Euler(new Vector3(_x, _y, _z));
		}

		public static Quaternion Euler(Vector3 _angles)
		{
			return new Quaternion { angles = new Vector3(Wrap(_angles.x), Wrap(_angles.y), Wrap(_angles.z)) };
		}

		public static Quaternion LookRotation(Vector3 _forward)
		{
			float flat = (float)Math.Sqrt(_forward.x * _forward.x + _forward.z * _forward.z);
			return Euler((float)(-Math.Atan2(_forward.y, flat) * 180.0 / Math.PI), (float)(Math.Atan2(_forward.x, _forward.z) * 180.0 / Math.PI), 0f);
		}

		private static float Wrap(float _angle)
		{
			return (_angle % 360f + 360f) % 360f;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float _r, float _g, float _b, float _a = 1f)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float _x, float _y, float _width, float _height)
		{
			x = _x;
			y = _y;
			width = _width;
			height = _height;
		}

		public bool Contains(Vector2 _point)
		{
			return _point.x >= x && _point.x < x + width && _point.y >= y && _point.y < y + height;
		}
	}

	public static class Mathf
	{
		public static float Abs(float _f) { return Math.Abs(_f); }
		public static float Max(float _a, float _b) { return Math.Max(_a, _b); }
		public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
		public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
		public static float Clamp(float _value, float _min, float _max) { return Math.Max(_min, Math.Min(_max, _value)); }
		public static int Clamp(int _value, int _min, int _max) { return Math.Max(_min, Math.Min(_max, _value)); }
		public static float Clamp01(float _value) { return Clamp(_value, 0f, 1f); }
		public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }

		/// <summary>
		/// For a negative _t, % keeps the sign, so the result can fall outside 0.._length. For
		/// example, _t = -1 and _length = 2 give -1. Unity wraps with Repeat here and gives 1.
		/// </summary>
		public static float PingPong(float _t, float _length)
		{
			float t = _t % (2f * _length);
			return _length - Math.Abs(t - _length);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }

		public static void InitState(int _seed)
		{
			random = new System.Random(_seed);
		}

		public static int Range(int _min, int _max)
		{
			return _max <= _min ? _min : random.Next(_min, _max);
		}

		public static float Range(float _min, float _max)
		{
			return _min + (_max - _min) * value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This stub always gives 0.02 and has no setter, while Unity's fixedDeltaTime defaults to
		/// 0.02 but can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Reset()
		{
			deltaTime = 0f;
			timeScale = 1f;
			realtimeSinceStartup = 0f;
			timeSinceLevelLoad = 0f;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable fields, so the host can change them, while Unity's Screen.width and
		/// height are read-only.
		/// </summary>
		public static int width = 1000;
		public static int height = 1600;
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}
	}

	public enum KeyCode
	{
		E
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		/// <summary>
		/// Host call: the key is down during the next frame.
		/// </summary>
		public static void Press(KeyCode _key)
		{
			pressed.Add(_key);
		}

		public static bool GetKeyDown(KeyCode _key)
		{
			return pressed.Contains(_key);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// This stub keeps only ints, in memory, for the life of the process. Unity also stores
		/// floats and strings and saves them to disk.
		/// </summary>
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string _key, int _default = 0)
		{
			return ints.TryGetValue(_key, out int value) ? value : _default;
		}

		public static void SetInt(string _key, int _value)
		{
			ints[_key] = _value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		public static string dataPath = Environment.CurrentDirectory + "/Assets";

		public static List<string> openedURLs = new List<string>();

		public static void OpenURL(string _url)
		{
			Console.WriteLine("OpenURL " + _url);
			openedURLs.Add(_url);
		}
	}
}
