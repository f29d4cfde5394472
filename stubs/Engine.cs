// Stand-in for Unity's engine (not Unity's code). Engine is the host API, not Unity's: the example
// and the tests use it to reset the scene, set input and screen, and run frames of simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static double now;
		internal static int frame;
		internal static object levelRequest;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static GameObject mouseTarget;
		static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		/// <summary>Every error logged since the last reset, a script's exceptions included.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>The length of one frame in seconds.</summary>
		public const float FrameTime = 0.02f;

		/// <summary>An empty scene at time 0, with input, stored prefs and the stand-ins' records cleared.</summary>
		public static void Reset()
		{
			// The old scene's objects are gone: they compare equal to null.
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			destroys.Clear();
			touching.Clear();
			Errors.Clear();
			now = 0;
			frame = 0;
			levelRequest = null;
			mouseTarget = null;
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			Application.Reset();
			WebCamTexture.deviceNames = new string[0];
			PlayerPrefs.Open(null);
			Advertisements.Advertisement.Reset();
			GoogleMobileAds.Api.InterstitialAd.Reset();
			ChartboostSDK.Chartboost.Reset();
			FlurryAgent.Instance.Reset();
		}

		/// <summary>Where PlayerPrefs are kept between runs; null keeps them in memory only.</summary>
		public static void SetPrefsFile(string path) { PlayerPrefs.Open(path); }

		public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void SetMouseButton(bool held) { Input.mouseHeld = held; }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void SetWebCamDevices(params string[] names) { WebCamTexture.deviceNames = names; }

		/// <summary>Runs frames for that many seconds of simulated time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame()
		{
			frame++;
			now += FrameTime;
			Input.NextFrame();
			foreach (Behaviour b in Live().Where(b => !b.started).ToList())
			{
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b as MonoBehaviour, "Start");
				}
			}
			MouseMessages();
			TriggerMessages();
			foreach (Behaviour b in Live().Where(b => b.started).ToList())
			{
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b as MonoBehaviour, "Update");
			}
			foreach (Coroutine r in routines.ToList())
			{
				if (r.owner.destroyed) routines.Remove(r);
				else if (routines.Contains(r) && r.Due) r.Step();
			}
			EndOfFrame();
		}

		static IEnumerable<Behaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>();
		}

		static void MouseMessages()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
				if (mouseTarget != null) Send(mouseTarget, "OnMouseDown", null);
			}
			else if (Input.GetMouseButton(0))
			{
				if (mouseTarget != null) Send(mouseTarget, "OnMouseDrag", null);
			}
			else if (Input.GetMouseButtonUp(0) && mouseTarget != null)
			{
				Send(mouseTarget, "OnMouseUp", null);
				mouseTarget = null;
			}
		}

		static void TriggerMessages()
		{
			List<BoxCollider> boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().Where(c => c.enabled).ToList();
			touching.RemoveWhere(p => !boxes.Contains(p.Item1) || !boxes.Contains(p.Item2) || !Overlap(p.Item1, p.Item2));
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					if (a.gameObject == b.gameObject || touching.Contains((a, b)) || !Overlap(a, b)) continue;
					touching.Add((a, b));
					if (a.enabled && a.gameObject.activeInHierarchy) Send(a.gameObject, "OnTriggerEnter", b);
					if (b.enabled && b.gameObject.activeInHierarchy) Send(b.gameObject, "OnTriggerEnter", a);
				}
			}
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Bounds x = a.bounds, y = b.bounds;
			return x.min.x <= y.max.x && y.min.x <= x.max.x && x.min.y <= y.max.y && y.min.y <= x.max.y && x.min.z <= y.max.z && y.min.z <= x.max.z;
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToList())
			{
				if (d.Value > now + 1e-6) continue;
				destroys.Remove(d);
				if (d.Key is GameObject go) go.Destroyed();
				else if (d.Key is Component c && !c.destroyed)
				{
					if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(b as MonoBehaviour, "OnDisable");
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			routines.RemoveAll(r => r.owner.destroyed);
			if (levelRequest == null) return;
			object level = levelRequest;
			levelRequest = null;
			foreach (GameObject go in objects.ToList())
			{
				if (go.transform.parent == null && !go.keptOnLoad) go.Destroyed();
			}
			Application.loadedLevel = level is int i ? i : -1;
			Application.loadedLevelName = level as string ?? "";
		}

		/// <summary>Sends a message to every MonoBehaviour of the object, with no error when none has it.</summary>
		static void Send(GameObject go, string name, object arg)
		{
			foreach (Component c in go.components.ToList())
			{
				if (c is MonoBehaviour m && !m.destroyed) Call(m, name, arg);
			}
		}

		internal static MethodInfo Find(Type type, string name, bool oneArgument = false)
		{
			string key = type.FullName + "." + name + oneArgument;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (oneArgument ? 1 : 0));
			}
			return methods[key] = found;
		}

		/// <summary>Calls the method of that name, of any access, if the behaviour has it; a coroutine is started.</summary>
		internal static bool Call(MonoBehaviour target, string name, object arg = null)
		{
			if (target is null) return false;
			MethodInfo m = Find(target.GetType(), name, arg != null);
			if (m == null) return false;
			try
			{
				if (m.Invoke(target, arg == null ? null : new[] { arg }) is IEnumerator routine) target.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, a script's exception is logged and the frame goes on.
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}
}
