// Test helper: loads the host's scenes and drives frames, keys and touches as the device would.
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>
	/// Looked up by name on every access rather than cached, so after each Start it returns the
	/// camera of the newly loaded scene.
	/// </summary>
	public static GUIManager Gui { get { return GameObject.Find("Main Camera").GetComponent<GUIManager>(); } }
	public static LevelEditor Editor { get { return GameObject.Find("Main Camera").GetComponent<LevelEditor>(); } }
	public static GameObject Controller { get { return GameObject.Find("gameController"); } }

	// A fresh main scene; prefs set by the caller before its scripts start.
	public static GUIManager Start(Action prefs = null, string serverURL = "http://localhost:1/")
	{
		// Resets the culture, stored prefs, time scale, quit flag and queued input so that each
		// Start begins from the same state whatever an earlier test left.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		PlayerLoop.quit = false;
		Input.keysDown.Clear();
		Input.touches.Clear();
		// Runs after the wipe and before the level loads, so the scene's scripts read the caller's
		// prefs; it may also replace the culture that was just reset.
		if (prefs != null) prefs();
		Scenes.Register();
		PlayerLoop.LoadLevel(Scenes.Main);
		GameObject.Find("Main Camera").GetComponent<DatabaseManager>().serverURL = serverURL;
		Frame();
		return Gui;
	}

	/// <summary>
	/// Keys count as down for exactly one 1/30 s step and are then cleared along with any touches,
	/// so a key held over several frames needs one call per frame.
	/// </summary>
	public static void Frame(params KeyCode[] keys)
	{
		Input.keysDown.AddRange(keys);
		PlayerLoop.Step(1 / 30f);
		Input.keysDown.Clear();
		Input.touches.Clear();
	}

	public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

	/// <summary>
	/// Arguments alternate position and phase, for example Touch(new Vector2(20, 60),
	/// TouchPhase.Began); all given touches land in a single frame.
	/// </summary>
	public static void Touch(params object[] positionsAndPhases)
	{
		for (int i = 0; i < positionsAndPhases.Length; i += 2)
			Input.touches.Add(new UnityEngine.Touch { position = (Vector2)positionsAndPhases[i], phase = (TouchPhase)positionsAndPhases[i + 1] });
		Frame();
	}

	// Frames until the condition holds, for answers from the network.
	public static bool Until(Func<bool> condition)
	{
		// Gives up after 300 frames, each followed by a 10 ms sleep, then checks once more so the
		// result reflects the state after the last frame.
		for (int i = 0; i < 300 && !condition(); i++) { Frame(); Thread.Sleep(10); }
		return condition();
	}

	public static GameObject Spawn(string prefab, Vector3 position)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), position, Quaternion.identity);
		obj.name = prefab;
		return obj;
	}

	public static T Field<T>(object target, string name)
	{
		// Reads a public or private instance field by name; with a misspelled name GetField
		// returns null and the GetValue call throws.
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	public static AudioSource Sound(string name) { return Controller.transform.Find(name).GetComponent<AudioSource>(); }
}
