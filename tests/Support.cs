using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own saved data and an unpaid store; it drives the game through the player.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString("N"));
		VoodooSauce.SetPaidForTest(false);
	}

	protected static void Start(int width = 640, int height = 1136)
	{
		Player.Load("GameMain", width, height);
	}

	protected static GameObject Find(string path)
	{
		return Player.Find(path);
	}

	protected static bool Shown(string path)
	{
		GameObject go = Find(path);
		return go != null && go.activeInHierarchy;
	}

	protected static string TextAt(string path)
	{
		return Find(path).GetComponent<Text>().text;
	}

	protected static Image ImageAt(string path)
	{
		return Find(path).GetComponent<Image>();
	}

	protected static Stage CurrentStage()
	{
		return Find("stage").GetComponent<Stage>();
	}

	// The platform shown now.
	protected static StageShape CurrentShape()
	{
		return Find("stage").GetComponentsInChildren<StageShape>()[0];
	}

	// Tap to start, then drop onto the next platform through the current goal.
	protected static void Tap()
	{
		Player.Click("Game/Huds/TapToStart");
	}

	protected static void NextPlatform()
	{
		Player.EnterGoal();
		Player.Drop(25);
	}

	protected static void Lose()
	{
		Player.Drop(21);
		Player.Wait(1.5f);
	}

	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	protected static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	protected static object Call(object target, string name, params object[] args)
	{
		return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
	}

	protected static void Saved(string json)
	{
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "UserData.json"), json);
		UserDataUtil.Load();
	}

	protected static int Today()
	{
		return (int)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalDays;
	}
}
