// Drives the scenes as example/ builds them, with the same typed commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sends typed commands to Host and captures what they print, so tests can replay scenes and then
/// inspect objects and saved prefs. Host is registered before first use; Fresh clears PlayerPrefs,
/// loads Logo, then sends each pref as a set command.
/// </summary>
static class Play
{
	static Play() { Host.Register(); }

	// 新存档: 首次启动的缺省值
	public static void Fresh(params string[] prefs)
	{
		PlayerPrefs.DeleteAll();
		Run("load Logo");
		foreach (string p in prefs) Run("set " + p);
	}

	public static string Run(params string[] lines)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// Output is captured only while these commands run; the finally restores the console even
		// if a command throws.
		try { foreach (string line in lines) Host.Run(line); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// A key that was never saved reads as 0.
	/// </summary>
	public static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }
}
