// Stand-in for Unity's engine (not Unity's code): input, time, screen, application, stored prefs,
// logging and resources, set or read by the host through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool mouseHeld, mouseWasHeld;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>(), downKeys = new HashSet<KeyCode>();
		static bool mouseDown, mouseUp;
		internal static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 is tracked, so any other button gives false here, whereas Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return downKeys.Contains(key); }

		/// <summary>The edges: what was pressed or released since the last frame.</summary>
		internal static void NextFrame()
		{
			mouseDown = mouseHeld && !mouseWasHeld;
			mouseUp = !mouseHeld && mouseWasHeld;
			mouseWasHeld = mouseHeld;
			downKeys.Clear();
			downKeys.UnionWith(keys.Except(lastKeys));
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
		}

		internal static void Reset()
		{
			mouseHeld = mouseWasHeld = mouseDown = mouseUp = false;
			keys.Clear();
			lastKeys.Clear();
			downKeys.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280×720 unless the host sets it, not the real window size Unity would give.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Application
	{
		/// <summary>
		/// Android by default, whatever machine runs it, unless the host sets it.
		/// </summary>
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Every URL opened since the last reset.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.levelRequest = index; }
		public static void LoadLevel(string name) { Engine.levelRequest = name; }

		/// <summary>
		/// Nothing is opened here: the URL is only logged and recorded, where Unity hands it to the
		/// system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			openedURLs.Add(url);
		}

		/// <summary>The renderer is not rebuilt: writes a blank placeholder PNG of superSize times the screen size.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
			byte[] row = new byte[1 + w * 3];
			using (MemoryStream raw = new MemoryStream())
			{
				using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
				{
					for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
				}
				using (BinaryWriter png = new BinaryWriter(File.Create(filename)))
				{
					png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
					Chunk(png, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
					Chunk(png, "IDAT", raw.ToArray());
					Chunk(png, "IEND", new byte[0]);
				}
			}
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(BinaryWriter png, string type, byte[] data)
		{
			byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian(data.Length));
			png.Write(typed);
			png.Write(BigEndian((int)~crc));
		}

		internal static void Reset()
		{
			platform = RuntimePlatform.Android;
			loadedLevel = 0;
			loadedLevelName = "";
			openedURLs.Clear();
		}
	}

	/// <summary>Kept in a plain text file (key, tab, value a line) when the host gives one.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			if (path != null) File.WriteAllLines(path, values.Select(v => v.Key + "\t" + v.Value));
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return values.TryGetValue(key, out string s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out string s) ? s : defaultValue;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			Engine.Errors.Add(message?.ToString());
		}

		/// <summary>Nothing is drawn.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Resources
	{
		/// <summary>The art is not here: a blank placeholder sprite named after the path.</summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			// Never null here, even when no asset has that path, unlike Unity, which then returns
			// null.
			return new T { name = path };
		}
	}
}
