// Stand-in for the Unity engine's (UnityEngine) value types, services and plain components that the
// game's scripts call: vectors, time, input, random, application, settings, resources, audio,
// animation and physics state. No rendering, sound output or physics happens here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static float Floor(float f) => (float)Math.Floor(f);
	}

	public static class Time
	{
		public static float deltaTime => Engine.FrameTime;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		/// <summary>
		/// Unity (UnityEngine)'s own Random is replaced here by a System.Random that InitState
		/// reseeds, so a fixed seed repeats the same draws.
		/// </summary>
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
		public static float value => (float)random.NextDouble();
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 720 × 1280, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
	}

	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		public static string loadedLevelName => Engine.loadedLevel;
		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English;
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void OpenURL(string url) => Engine.Out.WriteLine("open url " + url);
		public static void Quit() => Engine.QuitRequested = true;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>What the player or a test pressed for the current frame.</summary>
	public static class Input
	{
		public static bool fire1Down, fire1Up;
		public static readonly HashSet<string> keysDown = new HashSet<string>();
		/// <summary>
		/// No touches are ever reported here, unlike Unity on a touch device.
		/// </summary>
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => new Touch();
		public static bool GetButtonDown(string name) => name == "Fire1" && fire1Down;
		public static bool GetButtonUp(string name) => name == "Fire1" && fire1Up;
		/// <summary>
		/// An unknown key name just gives false in this stub, unlike Unity, which throws.
		/// </summary>
		public static bool GetKeyDown(string name) => keysDown.Contains(name);
		internal static void Clear() { fire1Down = fire1Up = false; keysDown.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log.WriteLine(message);
	}

	/// <summary>Kept in PlayerPrefs.txt, or in the file that PLAYER_PREFS names.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string Path => Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt";

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(Path)) return;
			foreach (string[] f in File.ReadAllLines(Path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
				values[f[0]] = f[1] == "int" ? int.Parse(f[2]) : Uri.UnescapeDataString(f[2]);
		}

		static void Save() => File.WriteAllLines(Path, values.Select(v =>
			v.Key + "\t" + (v.Value is int ? "int\t" + v.Value : "string\t" + Uri.EscapeDataString((string)v.Value))));

		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : string.Empty;
		/// <summary>
		/// Every set writes the file at once, unlike Unity, which writes on PlayerPrefs.Save or on
		/// quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value ?? string.Empty; Save(); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>A blank placeholder: the game's art is not in the repository.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>A silent placeholder clip.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Engine.Prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}

		/// <summary>
		/// A sprite is made for any path, even one that does not exist, unlike Unity, which gives
		/// null.
		/// </summary>
		public static Object Load(string path, Type type) => type == typeof(Sprite) ? new Sprite(path) : Load(path);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		/// <summary>
		/// This stays true until Stop is called, unlike Unity, where it turns false when a clip
		/// that does not loop ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		/// <summary>The last clip played once (stand-in state).</summary>
		public AudioClip lastOneShot;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
	}

	public class Animator : Component
	{
		/// <summary>The last state played (stand-in state).</summary>
		public string state;
		public void Play(string stateName) => state = stateName;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// The force is added straight to the velocity, ignoring mass and the physics step, unlike
		/// Unity.
		/// </summary>
		public void AddForce(Vector3 force) => velocity = velocity + force;
	}
}
