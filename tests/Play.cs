using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player for each test: the scene built as the editor would, the player loop run, and the
/// printed log kept for reading.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected Play()
	{
		Host.Reset();
		Console.SetOut(log);
	}

	public void Dispose() => Console.SetOut(console);

	protected string Log => log.ToString();
	protected int Count(string text) => (Log.Length - Log.Replace(text, "").Length) / text.Length;
	protected bool Completed => Log.Contains("Level Complete Fun");

	protected static void Run(float seconds) => Host.Advance(seconds);

	protected static void Scene(Action build)
	{
		Host.Scenes["Test"] = build;
		Host.LoadScene("Test");
	}

	/// <summary>The GamePlay scene on the given level, with extra objects, after its first frame; the log starts anew.</summary>
	protected GameManager Level(int level, Action build = null)
	{
		log.GetStringBuilder().Clear();
		Preferences.Instance.Level = level;
		Scene(() =>
		{
			GameScenes.Sdk();
			GameScenes.GamePlay();
			var levels = UnityEngine.Object.FindObjectOfType<LevelManager>();
			for (int i = levels.Levels.Length; i < level; i++)
				levels.Levels = levels.Levels.Append(GameScenes.Make("Level " + (i + 1), null, false)).ToArray();
			if (level != 1) Wire(Make<MissionAI>());
			build?.Invoke();
		});
		Run(0.02f);
		return UnityEngine.Object.FindObjectOfType<GameManager>();
	}

	/// <summary>An object that physics touches: a box or mesh collider and a rigidbody.</summary>
	protected static GameObject Solid(string name, string tag = "Untagged", bool mesh = false)
	{
		GameObject o = GameScenes.Make(name, null, true, tag);
		if (mesh) o.AddComponent<MeshCollider>();
		else o.AddComponent<BoxCollider>();
		o.AddComponent<Rigidbody>();
		return o;
	}

	/// <summary>A script on a vehicle-like object (controller, rigidbody, collider), its fields wired.</summary>
	protected static T Make<T>() where T : MonoBehaviour, new()
	{
		GameObject o = Solid(typeof(T).Name);
		o.AddComponent<RCC_CarControllerV3>();
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Sets every empty public field as the editor would have: a new inactive object for a GameObject,
	/// a new object for a Transform or a component, a new asset, an empty list.
	/// </summary>
	protected static T Wire<T>(T script) where T : Component
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(script) is not null) continue;
			Type t = f.FieldType;
			if (t == typeof(GameObject)) f.SetValue(script, GameScenes.Make(f.Name, null, false));
			else if (t == typeof(Transform)) f.SetValue(script, GameScenes.Make(f.Name).transform);
			else if (t == typeof(Material) || t == typeof(AudioClip)) f.SetValue(script, Activator.CreateInstance(t));
			else if (t.IsGenericType) f.SetValue(script, Activator.CreateInstance(t));
			else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))
				f.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(GameScenes.Make(f.Name), null));
		}
		return script;
	}

	protected static void Near(float expected, float actual, float within = 0.05f) =>
		Assert.True(Math.Abs(expected - actual) <= within, $"expected {expected}, got {actual}");

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Vector3 d = expected - actual;
		Assert.True(d.x * d.x + d.y * d.y + d.z * d.z <= 0.0025f, $"expected {expected}, got {actual}");
	}

	/// <summary>An angle from 0..360 as -180..180.</summary>
	protected static float Signed(float angle) => angle > 180 ? angle - 360 : angle;
}
