// Stand-in for Unity's engine (not Unity's code): objects, game objects, components and
// behaviours, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name here, unlike Unity, whose ToString adds the type in parentheses
		/// after the name.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame, or after the delay.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null) Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
			}
			return null;
		}

		/// <summary>Copies the object with its children and components, named "name(Clone)".</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(map, null);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component c) c.RemapFields(map);
			}
			// A clone that starts inactive gets OnDisable on its enabled behaviours here, though
			// they never woke; Unity calls neither Awake nor OnDisable on such a clone.
			copy.Activate(copy.activeInHierarchy);
			return (T)map[original];
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		GameObject(bool copy) { }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Activate(!was);
		}

		/// <summary>Awake (first time) and OnEnable, or OnDisable and the end of the coroutines, down the tree.</summary>
		internal void Activate(bool on)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is Behaviour b) b.Activated(on);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.active) child.gameObject.Activate(on);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && components.Count > 1 && activeInHierarchy) b.Activated(true);
			return c;
		}

		public T GetComponent<T>() where T : Object
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed) return t;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed) found.Add(t);
			}
			return found.ToArray();
		}

		/// <summary>Calls the no-argument method of that name on each behaviour; logs an error when none has it.</summary>
		public void SendMessage(string methodName)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour m && !m.destroyed) found |= Engine.Call(m, methodName);
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = new GameObject(true) { name = name, tag = tag, active = active };
			map[this] = copy;
			foreach (Component c in components) copy.components.Add(c.CopyTo(copy, map));
			copy.transform.SetParentLocal(parent);
			foreach (Transform child in ((Transform)components[0]).children) child.gameObject.Copy(map, copy.transform);
			Engine.objects.Add(copy);
			return copy;
		}

		internal void Destroyed()
		{
			if (destroyed) return;
			if (activeInHierarchy) Activate(false);
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Destroyed();
			transform.SetParentLocal(null);
		}
	}

	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() where T : Object { return owner.GetComponent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }

		internal virtual Component CopyTo(GameObject copy, Dictionary<Object, Object> map)
		{
			Component c = (Component)MemberwiseClone();
			c.owner = copy;
			map[this] = c;
			return c;
		}

		/// <summary>Fields that point into the copied tree point to the copies, as Unity's Instantiate does.</summary>
		internal void RemapFields(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(this) is Object o && map.TryGetValue(o, out Object to))
						f.SetValue(this, to);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awake, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awake && gameObject.activeInHierarchy) Engine.Call(this as MonoBehaviour, value ? "OnEnable" : "OnDisable");
			}
		}

		internal void Activated(bool on)
		{
			MonoBehaviour m = this as MonoBehaviour;
			if (on && !awake)
			{
				awake = true;
				Engine.Call(m, "Awake");
			}
			if (isEnabled) Engine.Call(m, on ? "OnEnable" : "OnDisable");
			if (!on) Engine.routines.RemoveAll(r => r.owner == this && r.coroutine != null);
		}

		internal override Component CopyTo(GameObject copy, Dictionary<Object, Object> map)
		{
			Behaviour b = (Behaviour)base.CopyTo(copy, map);
			b.awake = b.started = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// No check that the object is active here; Unity refuses to start a coroutine on an
		/// inactive game object and logs an error instead.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.routines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Find(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		/// <summary>Stops the coroutine started with this very enumerator.</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.coroutine == routine);
		}

		/// <summary>Stops every coroutine of this behaviour; pending Invokes stay.</summary>
		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.coroutine != null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.routines.Add(new Coroutine(this, methodName, Engine.now + time, -1));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.routines.Add(new Coroutine(this, methodName, Engine.now + time, repeatRate));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine, or a pending Invoke / InvokeRepeating.</summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator coroutine;
		internal readonly string method;
		readonly float repeat;
		internal double due;
		internal int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator coroutine) { this.owner = owner; this.coroutine = coroutine; }

		internal Coroutine(MonoBehaviour owner, string method, double due, float repeat)
		{
			this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; frame = Engine.frame;
		}

		internal bool Due { get { return Engine.frame > frame && Engine.now >= due - 1e-6; } }

		/// <summary>Runs to the next yield; false once finished.</summary>
		internal void Step()
		{
			if (method != null)
			{
				if (repeat >= 0) due += repeat; else Engine.routines.Remove(this);
				Engine.Call(owner, method);
				return;
			}
			if (!coroutine.MoveNext())
			{
				Engine.routines.Remove(this);
				return;
			}
			frame = Engine.frame;
			// Anything yielded that is not a WaitForSeconds, a nested Coroutine included, resumes
			// on a later frame here, whereas Unity waits for a yielded Coroutine to finish.
			WaitForSeconds wait = coroutine.Current as WaitForSeconds;
			due = Engine.now + (wait == null ? 0 : wait.seconds);
		}
	}
}
