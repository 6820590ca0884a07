// Stand-in for the Unity engine: rendering, animation, sound and UI components, and the Android bridge.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public float depth;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { int v; return integers.TryGetValue(name, out v) ? v : 0; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only marks the source as playing and prints its object's name, and isPlaying stays
		/// true until Stop, whereas in Unity it turns false once the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Console.WriteLine("[sound] " + gameObject.name); }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	// 安卓Activity的替身: 只记录调用, 不回答, 不付款
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();
		public void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")";
			calls.Add(call);
			Console.WriteLine("[android] " + call);
		}
		public FieldType GetStatic<FieldType>(string fieldName) where FieldType : AndroidJavaObject, new() { return new FieldType(); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData { }
}
