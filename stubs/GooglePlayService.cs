// Stand-in for the Google Play games services plug-in (leaderboard, achievements, saved games) on
// the "_googlePlayService" object. Its saved game, best score and achievements live in the process,
// like a server that outlives the game's objects; it answers later, never inside the call.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class googlePlayService : MonoBehaviour
{
	public static int bestScore;
	public static string savedGame;
	public static readonly List<string> unlocked = new List<string>();

	void Awake() { DontDestroyOnLoad(gameObject); }

	void PostScore(int score) { if (score > bestScore) bestScore = score; }

	void ShowLeaderboard() { Engine.Out.WriteLine("leaderboard: best score " + bestScore); }

	void OpenAchievement(string id)
	{
		if (!unlocked.Contains(id)) unlocked.Add(id);
		Engine.Out.WriteLine("achievement unlocked: " + id);
	}

	void ShowAchievement() { Engine.Out.WriteLine("achievements: " + string.Join(", ", unlocked)); }

	void SaveCloud(string data)
	{
		savedGame = data;
		StartCoroutine(Answer("SetIsSavedData", "true"));
	}

	void LoadGame() { StartCoroutine(Answer("SetLoadData", savedGame ?? string.Empty)); }

	IEnumerator Answer(string message, string value)
	{
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("_var").SendMessage(message, value);
	}
}
