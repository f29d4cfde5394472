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

	/// <summary>The main camera at that position, looking along +z.</summary>
	protected static Camera MainCamera(Vector3 position)
	{
		Camera cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = position;
		return cam;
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
