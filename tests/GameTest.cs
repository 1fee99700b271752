using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays through the player on a PlayerPrefs file of its own, and fails when a script
/// threw or a message had no receiver.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter output = new StringWriter();
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly CultureInfo culture = CultureInfo.CurrentUICulture;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYER_PREFS", prefsFile);
		Engine.Out = output;
		Engine.Log = TextWriter.Null;
		googlePlayService.savedGame = null;
		googlePlayService.bestScore = 0;
		googlePlayService.unlocked.Clear();
		UnityEngine.Random.InitState(7);
	}

	protected static void Language(string culture) => CultureInfo.CurrentUICulture = new CultureInfo(culture);

	/// <summary>Launches the player and waits until 01_title stands.</summary>
	protected static void Launch()
	{
		Program.Launch();
		Run("wait 1.5");
	}

	/// <summary>From the title to the lobby, which stands after its first snap.</summary>
	protected static void EnterLobby()
	{
		Launch();
		Run("tap btnStart", "wait 1.5");
	}

	/// <summary>From the lobby to a round that has begun.</summary>
	protected static void StartRound() => Run("tap btnStart", "wait 2.5");

	protected static string OddIcon => GameObject.FindGameObjectsWithTag("btnIcon").First(i => i.GetComponent<btnIcon>().IsIncorrect()).name;

	/// <summary>Taps the odd icon and waits for 04_result.</summary>
	protected static void ClearRound() => Run("tap " + OddIcon, "wait 6");

	/// <summary>Lets the round's time run out and waits for 04_result.</summary>
	protected static void FailRound() => Run("wait 62.5");

	/// <summary>Records every stage up to the given one as played with the score, and opens that one.</summary>
	protected static void OpenUpTo(int theme, int stage, int score = 50)
	{
		for (int t = 0; t <= theme; t++)
			for (int s = 0; s <= (t < theme ? 2 : stage); s++) UserData.SetRecord(t, s, t == theme && s == stage ? 0 : score);
	}

	/// <summary>In each scene, loaded from the lobby, the back key leads back to the lobby.</summary>
	protected static void AssertBackKeyLeadsToLobby(params string[] scenes)
	{
		foreach (string scene in scenes)
		{
			EnterLobby();
			Application.LoadLevel(scene);
			Run("wait 0.5", "key escape", "wait 0.1");
			Assert.Equal("02_lobby", Application.loadedLevelName);
		}
	}

	/// <summary>A fresh PlayerPrefs file, as on another device.</summary>
	protected void FreshPrefs() => File.Delete(prefsFile);

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static userData UserData => Get<userData>("_var");

	protected static gameData GameData => Get<gameData>("_var");

	public void Dispose()
	{
		CultureInfo.CurrentUICulture = culture;
		File.Delete(prefsFile);
		Assert.Empty(Engine.Errors);
	}
}
