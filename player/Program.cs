// The host's part: starts the game at 00_preTitle, steps its frames and takes typed commands, one a
// line, until "quit" or the end of input (see README.md).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Launch has to run first, since the loop's commands act on the scene it loads.
		Launch();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
	}

	public static void Launch()
	{
		// Reset clears Scenes and Prefabs, so it must come before Register fills them.
		Engine.Reset();
		Scenes.Register();
		Engine.LoadLevel("00_preTitle");
	}

	public static void Run(string line)
	{
		// Splits at the first space only, so "tap Canvas/btnStart" gives the command "tap" and the
		// argument "Canvas/btnStart". A bare command gets an empty argument.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "wait":
				// Seconds become frames at 30 a second, rounded: "wait 1.5" runs 45 Steps,
				// stopping early once quit is requested.
				for (int i = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) * 30); i > 0 && !Engine.QuitRequested; i--) Engine.Step();
				break;
			case "tap":
				GameObject target = GameObject.Find(argument);
				if (target != null && target.GetComponent<Button>() != null) Engine.Step(target);
				else Engine.Out.WriteLine("no button " + argument);
				break;
			case "drag":
				GameObject content = GameObject.FindWithTag("scrollContent");
				if (content == null) { Engine.Out.WriteLine("no scroll view"); break; }
				// Two frames are needed because Step clears Input at the end of each frame. The
				// first frame sees the press and the moved content; the second sees the release.
				Input.fire1Down = true;
				content.transform.localPosition = content.transform.localPosition + new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), 0, 0);
				Engine.Step();
				Input.fire1Up = true;
				Engine.Step();
				break;
			case "key":
				Input.keysDown.Add(argument);
				Engine.Step();
				break;
			case "screen":
				Screen();
				break;
			case "":
				break;
			default:
				Engine.Out.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	static void Screen()
	{
		Engine.Out.WriteLine(Application.loadedLevelName);
		foreach (GameObject root in Engine.Roots()) Show(root.transform, root.name);
		AudioSource music = GameObject.Find("_sound")?.GetComponent<AudioSource>();
		if (music != null) Engine.Out.WriteLine("music: " + (music.clip ? music.clip.name : "none") + (music.isPlaying ? " (playing)" : " (stopped)"));
		if (GameObject.Find("_ads")?.GetComponent<adsService>()?.bannerShown == true) Engine.Out.WriteLine("banner ad");
	}

	static void Show(Transform t, string path)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeInHierarchy) return;
		Text text = t.GetComponent<Text>();
		Image image = t.GetComponent<Image>();
		if (!string.IsNullOrEmpty(text?.text)) Engine.Out.WriteLine(path + ": " + text.text.Replace("\n", "\\n"));
		if (image != null && image.sprite) Engine.Out.WriteLine(path + " [" + image.sprite.name + "]");
		// Paths join names with "/", the form GameObject.Find matches, so a printed path can be
		// passed to tap.
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
	}
}
