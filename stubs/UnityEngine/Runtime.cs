// Stand-in for the Unity 4 engine (the host of these scripts, not rebuilt): Time, Input, Screen,
// Application, Debug, PlayerPrefs (kept in a file), Resources (assets from a Resources folder,
// blank placeholders for art) and WWW (file:// and http://127.0.0.1 only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, unscaledDeltaTime, realtimeSinceStartup;
		public static float timeScale = 1f, fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static void Reset()
		{
			deltaTime = time = unscaledDeltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	/// <summary>
	/// Only Escape is defined, with the same value it has in Unity; Unity's KeyCode has many more
	/// keys.
	/// </summary>
	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The host feeds touches and keys; each lasts one frame unless fed again. It has no
	/// mouse: no button is ever down.</summary>
	public static class Input
	{
		static List<Touch> touchList = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		// As on a touch device, the mouse is the first finger.
		public static Vector3 mousePosition { get { return touchList.Count > 0 ? (Vector3)touchList[0].position : Vector3.zero; } }
		static bool First(params TouchPhase[] phases) { return touchList.Count > 0 && phases.Contains(touchList[0].phase); }
		public static bool GetMouseButton(int button) { return button == 0 && First(TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && First(TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && First(TouchPhase.Ended); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void SetTouches(params Touch[] t) { touchList = t.ToList(); }
		public static void PressKey(KeyCode key) { keys.Add(key); }
		internal static void EndFrame()
		{
			touchList.Clear();
			keys.Clear();
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Unity reports the real window size through read-only properties; here the size is a
		/// settable field that starts at 1024 by 768.
		/// </summary>
		public static int width = 1024, height = 768;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static bool quitting;
		public static List<string> openedUrls = new List<string>();

		/// <summary>
		/// Unlike Unity, which loads the scene, this stub only records the index in
		/// Engine.pendingLevel; loadedLevel is not set here.
		/// </summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Debug.Log("OpenURL " + url);
		}
		public static void Quit()
		{
			// Unlike a Unity player, which closes, this stub only raises the quitting flag and
			// logs the call.
			quitting = true;
			Debug.Log("Application.Quit");
		}
		internal static void Reset()
		{
			loadedLevel = 0;
			quitting = false;
			openedUrls.Clear();
		}
	}

	public static class Debug
	{
		/// <summary>Errors and exceptions logged so far, for the host and the tests.</summary>
		public static List<string> errors = new List<string>();
		public static bool quiet;

		public static void Log(object message) { Write(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message)
		{
			errors.Add(message + "");
			Write("Error: " + message);
		}
		public static void LogException(Exception e)
		{
			errors.Add(e.ToString());
			Write("Exception: " + e);
		}
		static void Write(object message)
		{
			if (!quiet)
				Console.WriteLine(message);
		}
		/// <summary>
		/// The body is empty, so no line is drawn; Unity draws one in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		internal static void Reset() { errors.Clear(); }
	}

	/// <summary>Kept in a file: PlayerPrefs.path, by default "playerprefs.txt" in the working folder.</summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		static Dictionary<string, string> values;
		static bool dirty;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int i = line.IndexOf('\t');
							if (i > 0)
								values[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n");
						}
				}
				return values;
			}
		}
		static void Set(string key, string value)
		{
			Values[key] = value;
			dirty = true;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value.Replace("\n", "\\n")); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out int r) ? r : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v;
			return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void Save()
		{
			dirty = true;
			Flush();
		}
		internal static void Flush()
		{
			if (!dirty)
				return;
			dirty = false;
			File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value));
		}
		/// <summary>Drops what is in memory: the next read comes from the file, as after a restart.</summary>
		public static void Reload()
		{
			values = null;
			dirty = false;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Assets by path: what the start registers, else a file of the Resources folder
	/// (text for .txt and .bytes, a blank placeholder of its kind for art files).</summary>
	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object o;
			if (assets.TryGetValue(path, out o))
				return o;
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			switch (Path.GetExtension(file))
			{
				case ".txt":
				case ".bytes":
					o = new TextAsset { text = File.ReadAllText(file) };
					break;
				case ".mat":
					o = new Material(Shader.Find("Diffuse"));
					break;
				case ".png":
					o = new Texture2D(2, 2);
					break;
				case ".wav":
					o = new AudioClip();
					break;
				default:
					return null;
			}
			o.name = Path.GetFileName(path);
			assets[path] = o;
			return o;
		}
		internal static void Reset() { assets.Clear(); }
	}

	public class WWW
	{
		public string url, text = "", error;
		Task<string> task;

		public WWW(string url)
		{
			this.url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !(uri.IsFile || uri.IsLoopback))
				task = Task.FromException<string>(new InvalidOperationException("only file:// and 127.0.0.1 are reachable"));
			else if (uri.IsFile)	// read at once: the frames run faster than the clock
				task = File.Exists(uri.LocalPath) ? Task.FromResult(File.ReadAllText(uri.LocalPath)) : Task.FromException<string>(new FileNotFoundException(uri.LocalPath));
			else
				task = new HttpClient { Timeout = TimeSpan.FromSeconds(5) }.GetStringAsync(uri);
		}
		/// <summary>
		/// The body is empty, so the texture keeps its own contents; Unity replaces them with the
		/// downloaded image.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D texture) { }
		public bool isDone
		{
			get
			{
				if (!task.IsCompleted)
					return false;
				if (task.IsCompletedSuccessfully)
					text = task.Result;
				else
					error = task.Exception?.GetBaseException().Message ?? "failed";
				return true;
			}
		}
	}
}
