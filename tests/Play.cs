/*
 * Holds state that every scenario shares. Start must run first: it resets the engine, the ad
 * singleton, the prefs file and the console capture, then loads a scene that the other members act
 * on. Because all of this is static, parallel runs are turned off for the assembly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh in this process, as README says: the example's scenes, a PlayerPrefs file
// of the tests' own, then one scene; commands are the example's.
static class Play
{
	/// <summary>
	/// Replaced on each Start, so it holds only the console text written since then.
	/// </summary>
	public static StringWriter output;

	public static GameData data
	{
		get { return GameData.GetInstance; }
	}

	public static void Start(string scene, Action<GameData> setup = null)
	{
		Engine.Reset();
		string file = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		File.Delete(file);
		PlayerPrefs.path = file;
		Singleton<AndroidAdMobController>.instance = new AndroidAdMobController();
		Console.SetOut(output = new StringWriter());
		Scenes.Register();
		if (scene != "Logo")
		{
			data.InitData();
		}
		// Runs after InitData and before the scene loads, so its values override the defaults and
		// are what the scene first reads.
		setup?.Invoke(data);
		Engine.LoadLevel(scene);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Do(command);
		}
	}

	public static GameObject Find(string name)
	{
		return Engine.FindAny(name);
	}

	public static T Get<T>(string name) where T : class
	{
		return Find(name).GetComponent<T>();
	}

	public static Vector3 At(string name)
	{
		return Find(name).transform.position;
	}

	public static PlayerCtr Player()
	{
		return Get<PlayerCtr>("Player");
	}

	public static GameManager Manager()
	{
		return Get<GameManager>("GameManager");
	}

	public static string Music()
	{
		return Get<AudioSource>("Main Camera").clip.name;
	}
}
