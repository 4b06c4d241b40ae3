// Stand-in for Unity's engine (UnityEngine): values, assets, audio, input, PlayerPrefs, WWW and the
// other plain members the scripts call. What a player would see or hear is printed, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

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
		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }

		public static Color Lerp(Color x, Color y, float t)
		{
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public override string ToString() { return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	/// <summary>A blank placeholder for the art.</summary>
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; name = "Texture2D"; }

		/// <summary>
		/// Reads nothing and Apply uploads nothing, whereas Unity copies the screen's pixels into
		/// the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }
	}

	public class BoxCollider2D : Behaviour
	{
	}

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool playOnAwake = true;

		void OnEnable()
		{
			if (playOnAwake && clip != null) Play();
		}

		public void Play() { Engine.Print("[sound] " + name + " plays " + clip?.name); }

		public void Stop() { Engine.Print("[sound] " + name + " stops " + clip?.name); }

		public void PlayOneShot(AudioClip shot) { Engine.Print("[sound] " + name + " plays " + shot?.name + " once"); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitUntil
	{
		internal readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
	}

	public class WaitForEndOfFrame
	{
	}

	/// <summary>A real HTTP GET; a coroutine that yields it resumes when it is done.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url) { request = client.GetStringAsync(url); }

		internal bool Finish()
		{
			((IAsyncResult)request).AsyncWaitHandle.WaitOne();
			return true;
		}

		public string text { get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; } }

		public string error { get { return request.IsCompletedSuccessfully ? null : request.Exception?.InnerException?.Message ?? "not done"; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.DeltaTime; } }
	}

	public static class Input
	{
		internal static bool down;
		public static bool multiTouchEnabled = true;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed makes every run roll the same numbers, whereas Unity seeds differently on
		/// each run.
		/// </summary>
		internal static System.Random generator = new System.Random(1);

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message?.ToString()); }
		public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address instead of opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("[open] " + url); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size, whatever the display.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static ScreenOrientation orientation;
	}

	/// <summary>Kept in memory and, where the driver names a file, saved there as plain key=value lines.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Load(string file)
		{
			values.Clear();
			path = file;
			if (file != null && File.Exists(file))
				foreach (var line in File.ReadAllLines(file).Where(l => l.Contains('=')))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out var v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			values[key] = value;
			// Every set rewrites the whole file immediately, whereas Unity writes to disk on Save
			// or when the app quits.
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the next frame: the builder registered for the name makes the scene.</summary>
		public static void LoadScene(string sceneName) { Engine.nextScene = sceneName; }
	}
}
