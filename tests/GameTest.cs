// Does Unity's part for the tests: an empty scene before each test, objects with components,
// the pointer and time.
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest() { Engine.Reset(); }

	/// <summary>A new object carrying a new component.</summary>
	protected static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>The persistent SoundController with an AudioSource for each of its fields.</summary>
	protected static SoundController Sound()
	{
		SoundController sound = Add<SoundController>("SoundController");
		foreach (FieldInfo field in typeof(SoundController).GetFields())
		{
			GameObject source = new GameObject(field.Name);
			source.transform.parent = sound.transform;
			field.SetValue(sound, source.AddComponent<AudioSource>());
		}
		return sound;
	}

	/// <summary>
	/// Sets each empty public field of an engine type, as the scene would: a new object for a
	/// GameObject or Transform, a new component on its own object, a new material or texture.
	/// Fields of the game's own classes are left to the test.
	/// </summary>
	protected static T Wire<T>(T target) where T : Component
	{
		foreach (FieldInfo field in target.GetType().GetFields())
		{
			System.Type type = field.FieldType;
			if (field.IsStatic || field.GetValue(target) != null || type.Assembly != typeof(GameObject).Assembly) continue;
			if (type == typeof(GameObject)) field.SetValue(target, new GameObject(field.Name));
			else if (type == typeof(Transform)) field.SetValue(target, new GameObject(field.Name).transform);
			else if (typeof(Component).IsAssignableFrom(type))
				field.SetValue(target, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject(field.Name), null));
			else if (typeof(Object).IsAssignableFrom(type)) field.SetValue(target, System.Activator.CreateInstance(type));
		}
		return target;
	}

	/// <summary>The main camera, far back on the z axis and looking along it, so that it sees every object.</summary>
	protected static Camera MainCamera()
	{
		Camera cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -50);
		return cam;
	}

	/// <summary>A box collider of that size on the object, at that position.</summary>
	protected static BoxCollider Box(GameObject go, Vector3 position, float size = 1f)
	{
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		go.transform.position = position;
		return box;
	}

	/// <summary>Presses the pointer on the object's position as the main camera sees it.</summary>
	protected static void Press(GameObject go)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		Press(p.x, p.y);
	}

	protected static void Press(float x, float y)
	{
		Engine.SetMouse(x, y);
		Engine.SetMouseButton(true);
		Engine.Frame();
	}

	protected static void MoveTo(float x, float y)
	{
		Engine.SetMouse(x, y);
		Engine.Frame();
	}

	protected static void Release()
	{
		Engine.SetMouseButton(false);
		Engine.Frame();
	}

	protected static void Key(KeyCode key)
	{
		Engine.SetKey(key, true);
		Engine.Frame();
		Engine.SetKey(key, false);
	}
}
