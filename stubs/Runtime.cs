// Stand-in for Unity's player: the frame loop (PlayerLoop, the host-facing part), Time, Screen, Input, Application,
// AsyncOperation, PlayerPrefs and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// What the host calls: register scenes, load one, step frames.
	public static class PlayerLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static KeyValuePair<string, AsyncOperation>? pendingLoad;

		public static bool quit;
		public static string loadedLevel;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>
		/// Every root object is destroyed, with nothing kept the way Unity keeps objects marked
		/// DontDestroyOnLoad.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
			coroutines.Clear();
			delayedDestroys.Clear();
			started.Clear();
			loadedLevel = name;
			scenes[name]();
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			pendingLoad = new KeyValuePair<string, AsyncOperation>(name, operation);
			return operation;
		}

		// One frame: Start before a behaviour's first update, FixedUpdate, Update, coroutines, OnGUI.
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			KeyValuePair<string, AsyncOperation>? load = pendingLoad;
			foreach (KeyValuePair<Object, float> pair in delayedDestroys.ToArray())
				if (Time.time >= pair.Value) { Object.Destroy(pair.Key); delayedDestroys.Remove(pair); }
			foreach (MonoBehaviour behaviour in Behaviours())
				if (started.Add(behaviour))
				{
					IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
					if (routine != null) behaviour.StartCoroutine(routine);
				}
			// FixedUpdate runs exactly once per Step here, whereas Unity runs it on its own fixed
			// timestep, zero or more times a frame.
			foreach (MonoBehaviour behaviour in Behaviours()) if (started.Contains(behaviour)) Call(behaviour, "FixedUpdate");
			foreach (MonoBehaviour behaviour in Behaviours()) if (started.Contains(behaviour)) Call(behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.owner == null) coroutines.Remove(coroutine);
				else if (coroutine.frame < Time.frameCount && Ready(coroutine.waitFor)) Advance(coroutine);
				if (coroutine.done) coroutines.Remove(coroutine);
			}
			GUI.drawn.Clear();
			// OnGUI is called once per frame here, while Unity calls it once for each GUI event,
			// often several times a frame.
			foreach (MonoBehaviour behaviour in Behaviours()) { GUI.skin = null; Call(behaviour, "OnGUI"); }
			if (load != null)
			{
				pendingLoad = null;
				LoadLevel(load.Value.Key);
				load.Value.Value.progress = 1;
				load.Value.Value.isDone = true;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
					if (behaviour.enabled) list.Add(behaviour);
			return list;
		}

		static object Call(MonoBehaviour behaviour, string method)
		{
			if (behaviour == null || !behaviour.enabled) return null;
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return info == null ? null : info.Invoke(behaviour, null);
		}

		static bool Ready(object waitFor)
		{
			if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
			if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
			if (waitFor is WWW) return ((WWW)waitFor).isDone;
			return true;
		}

		internal static void Advance(Coroutine coroutine)
		{
			coroutine.frame = Time.frameCount;
			if (coroutine.routine.MoveNext()) coroutine.waitFor = coroutine.routine.Current;
			else coroutine.done = true;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed numbers, not the size of a real window as in Unity.
		/// </summary>
		public static int width = 1280, height = 800, sleepTimeout;
	}

	public enum KeyCode { Escape, G, H, I, O, P, R, T, U, Y }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets this frame's key presses and touches.
	public static class Input
	{
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress;
		public bool isDone;
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoop.LoadLevelAsync(name); }
		public static void Quit() { PlayerLoop.quit = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory, so unlike Unity nothing is saved between runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T fallback) { return values.ContainsKey(key) && values[key] is T ? (T)values[key] : fallback; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	// Loads from the Resources folder beside the build: .txt as TextAsset, .png as Texture, .prefab as a GameObject.
	// A prefab file has a line an object: its path, then "|"-separated components, each with name=value fields.
	public static class Resources
	{
		internal static bool building;
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string name, Type type) { Object asset = Load(name); return type.IsInstanceOfType(asset) ? asset : null; }

		public static Object Load(string name)
		{
			if (loaded.ContainsKey(name)) return loaded[name];
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name);
			Object asset = null;
			// A .png gives a Texture that carries only its name, since no image data is read.
			if (File.Exists(path + ".txt")) asset = new TextAsset { name = name, text = File.ReadAllText(path + ".txt") };
			else if (File.Exists(path + ".png")) asset = new Texture { name = name };
			else if (File.Exists(path + ".prefab")) asset = LoadPrefab(File.ReadAllLines(path + ".prefab"));
			return loaded[name] = asset;
		}

		static GameObject LoadPrefab(string[] lines)
		{
			building = true;
			Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
			foreach (string line in lines)
			{
				if (line.Trim() == "" || line.StartsWith("#")) continue;
				string[] parts = line.Split('|');
				string[] head = parts[0].Trim().Split(' ');
				int slash = head[0].LastIndexOf('/');
				GameObject go = new GameObject(head[0].Substring(slash + 1));
				if (slash >= 0) { go.transform.parentTransform = byPath[head[0].Substring(0, slash)].transform; go.transform.parentTransform.children.Add(go.transform); }
				if (head.Length > 1) go.layer = int.Parse(head[1].Split('=')[1]);
				byPath[head[0]] = go;
				for (int i = 1; i < parts.Length; i++)
				{
					string[] words = parts[i].Trim().Split(' ');
					Component component = words[0] == "Transform" ? go.transform : go.AddComponent(FindType(words[0]));
					for (int w = 1; w < words.Length; w++) Set(component, words[w].Split('=')[0], words[w].Split('=')[1]);
				}
			}
			building = false;
			foreach (GameObject go in byPath.Values) return go;
			return null;
		}

		static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type type in new[] { assembly.GetType(name), assembly.GetType("UnityEngine." + name) })
					if (type != null && typeof(Component).IsAssignableFrom(type)) return type;
			throw new ArgumentException("No component " + name);
		}

		static void Set(Component component, string member, string text)
		{
			FieldInfo field = component.GetType().GetField(member);
			PropertyInfo property = component.GetType().GetProperty(member);
			Type type = field != null ? field.FieldType : property.PropertyType;
			object value;
			float[] n = Array.ConvertAll(text.Split(','), s => type == typeof(string) || type == typeof(bool) ? 0 : float.Parse(s, CultureInfo.InvariantCulture));
			if (type == typeof(Vector3)) value = new Vector3(n[0], n[1], n[2]);
			else if (type == typeof(LayerMask)) value = (LayerMask)(int)n[0];
			else if (type == typeof(Material[])) value = Array.ConvertAll(new int[(int)n[0]], i => new Material());
			else if (type == typeof(bool)) value = bool.Parse(text);
			else if (type == typeof(string)) value = text;
			else value = Convert.ChangeType(n[0], type);
			if (field != null) field.SetValue(component, value); else property.SetValue(component, value);
		}
	}
}
