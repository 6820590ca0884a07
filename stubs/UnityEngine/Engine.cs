// Stand-in for the Unity engine: the player loop, scene loading, time, input, saved values and the log.
// The host side (example/ and tests) builds each scene, registers it with Engine.Register and drives it with Engine.Step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static float time;
		static bool inStep, loading;
		static string pendingLoad;

		public static void Register(string name, Action build) { scenes[name] = build; }

		// 预置体: 不在场景中, 不会被查找和更新
		public static GameObject Asset(GameObject go) { go.asset = true; return go; }

		public static void Load(string name)
		{
			if (inStep) { pendingLoad = name; return; }
			objects.Clear();
			destroys.Clear();
			Physics.contacts.Clear();
			Input.Clear();
			Action build;
			bool known = scenes.TryGetValue(name, out build);
			loading = true;
			if (known) build();
			loading = false;
			Console.WriteLine(known ? "[scene " + name + " loaded]" : "[scene " + name + " is not in this project]");
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Awake(go);
		}

		public static void Step(int count)
		{
			for (int i = 0; i < count; i++)
			{
				inStep = true;
				Starts();
				Send("FixedUpdate");
				Starts();
				Physics.Simulate();
				Starts();
				Send("Update");
				time += Time.deltaTime;
				foreach (var d in destroys.ToList())
					if (d.Value <= time + 0.0001f) { destroys.Remove(d); Remove(d.Key); }
				Input.EndStep();
				inStep = false;
				if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; Load(n); }
			}
		}

		internal static void Awake(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy) return;
			foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList())
				if (!s.awoken) { s.awoken = true; Call(s, "Awake"); }
			foreach (Transform child in go.transform.children.ToList()) Awake(child.gameObject);
		}

		internal static bool Live(Component c)
		{
			return c.gameObject.inScene && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awoken && Live(s)).ToList();
		}

		static void Starts()
		{
			foreach (MonoBehaviour s in Scripts())
				if (!s.started) { s.started = true; Call(s, "Start"); }
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour s in Scripts())
				if (s.started && Live(s)) Call(s, message);
		}

		// 向物体上的脚本发送消息 (Unity消息方法可以是私有的)
		internal static void Call(MonoBehaviour s, string message, params object[] args)
		{
			var key = new KeyValuePair<Type, string>(s.GetType(), message);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(s, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void Destroy(GameObject go, float t)
		{
			destroys.Add(new KeyValuePair<GameObject, float>(go, time + t));
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			objects.Remove(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Transform child in go.transform.children.ToList()) { child.parentTransform = null; Remove(child.gameObject); }
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 in both FixedUpdate and Update and not scaled by timeScale, whereas
		/// Unity's deltaTime varies from frame to frame and is multiplied by timeScale.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Console.WriteLine("Application.LoadLevel " + name);
			Engine.Load(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// 存档: 保存在工作目录下的文件中, 下次运行仍可读到
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Every SetInt rewrites the whole file at once, whereas Unity writes preferences to
			// disk only on PlayerPrefs.Save or when the application quits.
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			File.Delete(file);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { W, A, S, D, Space }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// 输入设备: 由宿主输入触摸和按键
	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static void SetTouch(TouchPhase phase, float x, float y)
		{
			touches.Clear();
			touches.Add(new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase });
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (!down) keys.Remove(key);
			else if (keys.Add(key)) keysDown.Add(key);
		}

		internal static void Clear() { touches.Clear(); keys.Clear(); keysDown.Clear(); }

		// 按下、移动的触摸只持续一步, 之后手指停留; 抬起的手指离开屏幕
		internal static void EndStep()
		{
			keysDown.Clear();
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++)
				touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
		}
	}
}
