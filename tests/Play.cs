using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's and the scripts' state is static: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example on a fresh engine, with the game's statics back at their first values.</summary>
static class Play
{
	static readonly List<(FieldInfo field, object value)> statics = typeof(Database).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	public static void Start(string scene, params (string key, object value)[] prefs)
	{
		foreach (var (field, value) in statics) field.SetValue(null, value);
		Engine.Reset();
		Scenes.releaseUrl = "http://127.0.0.1:9/closed";
		Scenes.Register();
		foreach (var (key, value) in prefs) {
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else PlayerPrefs.SetString(key, value.ToString());
		}
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	public static T Find<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }

	public static GameObject Named(string name) { return Engine.Objects.First(g => g.name == name); }

	public static T Private<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	public static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }

	public static List<string> Dialogs { get { return DialogManager.Instance.open; } }
}
