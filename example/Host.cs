// The host's part: registers the scenes, loads Logo first and takes typed input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Host
{
	public static void Main()
	{
		// Scenes must be registered before the first Load, because loading an unknown name builds
		// nothing and only prints that it is not in the project.
		Register();
		Engine.Load("Logo");
		string line;
		// Reads commands until input ends; a failing line prints its error and the loop goes on
		// with the next line.
		while ((line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	public static void Register()
	{
		Engine.Register("Logo", Logo);
		Engine.Register("Achi", Achi);
		Engine.Register("Shop", Shop);
		Engine.Register("Walk", Walk);
		Engine.Register("Battle", Battle);
	}

	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped without being echoed.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Console.WriteLine("> " + line);
		switch (w[0])
		{
			case "load": Engine.Load(w[1]); break;
			// Each step advances time by 0.02, so "step 50" plays one second.
			case "step": Engine.Step(int.Parse(w[1])); break;
			// Phase and key names ignore case, and coordinates always parse with a dot whatever
			// the culture, for example "touch began 100.5 200".
			case "touch": Input.SetTouch((TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), Number(w[2]), Number(w[3])); break;
			case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down"); break;
			case "click": Find(w[1]).GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData()); break;
			// send takes at most one argument, for example "send FireButton setDowning true".
			case "send": Send(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
			case "set": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
			case "get": Console.WriteLine(w[1] + " = " + PlayerPrefs.GetInt(w[1], 0)); break;
			case "show": Console.WriteLine(Show(Find(w[1]))); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	// 按钮的OnClick、按下抬起、动画事件或安卓端对脚本的调用
	static void Send(GameObject go, string method, string arg)
	{
		foreach (MonoBehaviour s in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) continue;
			// The single argument is converted to every parameter's type. setDowning gets the bool
			// true from the text "true", and a method without parameters gets an empty array.
			object[] args = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			try { m.Invoke(s, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			// Only the first script that has the method is called.
			return;
		}
		throw new ArgumentException("no script on " + go.name + " has " + method);
	}

	public static string Show(GameObject go)
	{
		Transform t = go.transform;
		string s = go.name + " position " + t.position + " local " + t.localPosition + " rotation " + t.eulerAngles + " scale " + t.localScale + " tag " + go.tag;
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		if (text != null) s += " text \"" + text.text + "\"";
		if (image != null) s += " fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture);
		return s;
	}

	// 场景搭建: 物体、名字、标签、父物体
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		// The position is set after parenting, so x, y and z are local to the parent; the scale is
		// then reset to 1.
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(1, 1, 1);
		return go;
	}

	static GameObject MakeText(string name, GameObject parent, string text = "")
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Text>().text = text;
		return go;
	}
}
