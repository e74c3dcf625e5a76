using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a scene in code the way the engine loads one: inactive while it is built, then activated.
// Prefabs are kept under an inactive holder, where nothing of them runs.
static class World
{
	static GameObject scene, prefabs;

	public static void New()
	{
		EngineLoop.Clear();
		scene = new GameObject("Scene");
		scene.SetActive(false);
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
	}

	public static GameObject Add(string name, params Type[] components) { return AddTo(scene, name, components); }

	public static T Add<T>(string name) where T : Component { return Add(name, typeof(T)).GetComponent<T>(); }

	public static GameObject Prefab(string name, params Type[] components) { return AddTo(prefabs, name, components); }

	public static T AddTo<T>(GameObject parent, string name) where T : Component { return AddTo(parent, name, typeof(T)).GetComponent<T>(); }

	public static GameObject AddTo(GameObject parent, string name, params Type[] components)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent.transform, false);
		foreach (var type in components)
			gameObject.AddComponent(type);
		return gameObject;
	}

	// Activates the scene (Awake and OnEnable run) and runs its first frame, in which the scripts start.
	public static void Load()
	{
		scene.SetActive(true);
		EngineLoop.Step(0.1f);
	}

	// Runs frames for that long; with the default frame, each is one tick of an ability.
	public static void Run(float seconds, float frame = 0.1f)
	{
		for (int i = 0; i < Math.Round(seconds / frame); i++)
			EngineLoop.Step(frame);
	}

	// Sets a field as the inspector does, private [SerializeField] ones too.
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	// Writes the files into StreamingAssets of a new working folder of this test's own.
	public static void UseStreamingAssets(params (string path, string text)[] files)
	{
		var folder = Path.Combine(Path.GetTempPath(), "animal-game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "StreamingAssets"));
		foreach (var (path, text) in files)
		{
			var file = Path.Combine(folder, "StreamingAssets", path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, text);
		}
		Directory.SetCurrentDirectory(folder);
	}

	// Gives the animal the sprint its endurance and move abilities look up, with its button.
	public static SprintAbility Sprint(GameObject animal)
	{
		var sprint = animal.AddComponent<SprintAbility>();
		sprint.button = Add("SprintButton", typeof(Button)).GetComponent<Button>();
		sprint.perLevelSpeedMultipliers = new[] { 2f };
		return sprint;
	}
}
