// The scene builders: each makes the objects, components, tags, field values and button wirings
// that the scripts look up or that a user taps, as the engine's scene files would hold them.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
	static GameObject blackScreenPrefab;

	public static void Register()
	{
		blackScreenPrefab = Prefab("blackScreen", o => { o.AddComponent<blackScreen>(); o.AddComponent<Animator>(); });
		Engine.Scenes["00_preTitle"] = PreTitle;
		Engine.Scenes["01_title"] = Title;
		RegisterLobby();
		RegisterIngame();
		RegisterResult();
		RegisterSetting();
	}

	/// <summary>The item point gauge that itemPointExpProgressBar finds by name, with its bar.</summary>
	static GameObject Gauge(GameObject canvas, itemPointExpProgressBar bar)
	{
		GameObject gauge = Obj("itemPointExpProgressBar", canvas);
		gauge.AddComponent<Animator>();
		bar.gageBar = Picture("gageBar", gauge).gameObject;
		return gauge;
	}

	static void PreTitle()
	{
		Picture("logo", null);
		Script<preTitle>(Obj("preTitle"));
		GameObject var = Obj("_var");
		Script<xmlReader>(var);
		Script<gameConfig>(var);
		Script<gameData>(var);
		Script<userData>(var);
		Script<prefs>(var);
		Script<achievementManager>(var);
		Script<purchaseResult>(var);
		Script<inputKey>(var);
		Script<purchaseService>(var);
		GameObject soundObject = Obj("_sound");
		Script<sound>(soundObject);
		soundObject.AddComponent<AudioSource>();
		GameObject adsObject = Obj("_ads");
		Script<ads>(adsObject);
		Script<adsService>(adsObject);
		Script<googlePlayService>(Obj("_googlePlayService"));
		GameObject canvasDebug = Obj("CanvasDebug");
		Script<debug>(canvasDebug).uiLabelDebug = Label("uiLabelDebug", canvasDebug);
	}

	static void Title()
	{
		GameObject canvas = RootCanvas();
		title title = Script<title>(Obj("_titleController"));
		title.blackScreen = blackScreenPrefab;
		title.uiLabelBi = Label("uiLabelBi", canvas);
		Picture("title", canvas);
		Picture("start", canvas);
		Btn("btnStart", canvas, title, "BtnStart", fx: true);
		Btn("btnGoogle", canvas, title, "BtnGoogle");
		cheat cheat = Script<cheat>(Obj("cheat", canvas));
		Btn("btnCheat1", canvas, cheat, "Btn1");
		Btn("btnCheat2", canvas, cheat, "Btn2");
		Btn("btnCheat3", canvas, cheat, "Btn3");
		Btn("btnCheat", canvas, cheat, "BtnCheat");
	}
}
