// 02_lobby and the prefabs that it shares with other scenes.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
	/// <summary>
	/// Static and built once in RegisterLobby. The Setting scene also uses tutorialPrefab, and the
	/// Result scene uses windowRecommandPrefab.
	/// </summary>
	static GameObject tutorialPrefab, windowRecommandPrefab, themeItemPrefab;

	static void RegisterLobby()
	{
		tutorialPrefab = Prefab("tutorial", o =>
		{
			tutorial tutorial = Script<tutorial>(o);
			o.AddComponent<Image>();
			o.AddComponent<Animator>();
			// Btn returns the button's GameObject, so the label becomes its child. Without fx the
			// button gets no fxBtns or Animator.
			Label("btnLabelNever", Btn("btnNeverTutorial", o, tutorial, "NeverTutorial"));
			Btn("btnCloseTutorial", o, tutorial, "BtnClose", fx: true);
		});
		windowRecommandPrefab = Prefab("windowRecommand", o =>
		{
			windowRecommand window = Script<windowRecommand>(o);
			o.AddComponent<Animator>();
			window.uiLabelRecommand = Label("uiLabelRecommand", o);
			// Each label field holds the Text made on the matching button.
			window.uiLabelApp1 = Label("uiLabelApp1", Btn("btnSnowman", o, window, "BtnSnowman"));
			window.uiLabelApp2 = Label("uiLabelApp2", Btn("btnFood", o, window, "BtnFood"));
			window.uiLabelApp3 = Label("uiLabelApp3", Btn("btnApp3", o, window, "BtnApp3"));
			window.btnLabelClose = Label("btnLabelNextTime", Btn("btnNextTime", o, window, "BtnClose"));
		});
		themeItemPrefab = Prefab("contentItem", o =>
		{
			Script<themeItemSelfDestroyer>(o);
			Picture("imageTheme", o);
			Label("uiLabelThemeName", o);
			Label("uiLabelStageNum", o);
			GameObject points = Obj("stagePoints", o);
			// Ten stage points sit in one row at y = -150: x = -225 + 50 * i runs from -225 for i
			// = 0 to 225 for i = 9.
			for (int i = 0; i <= 9; i++)
			{
				GameObject point = Picture("stagePoint" + i, points).gameObject;
				point.transform.localPosition = new Vector3(-225 + 50 * i, -150, 0);
				point.AddComponent<Button>();
				Script<btnStage>(point);
				Script<fxBtns>(point);
				point.AddComponent<Animator>();
			}
			// Made after the loop, so it follows all ten points among the children of stagePoints.
			Picture("stageFocus", points);
		});
		Engine.Scenes["02_lobby"] = Lobby;
	}

	static void Lobby()
	{
		GameObject canvas = RootCanvas();
		GameObject main = Obj("_mainController");
		// All three scripts share _mainController, so a SendMessage to that object reaches each of
		// them.
		lobbyController lobby = Script<lobbyController>(main);
		scrollRect scroll = Script<scrollRect>(main);
		itemPointExpProgressBar bar = Script<itemPointExpProgressBar>(main);
		// blackScreenPrefab is set by Scenes.Register and the other prefabs by RegisterLobby, all
		// before any scene is loaded.
		lobby.blackScreen = blackScreenPrefab;
		lobby.tutorialPrefab = tutorialPrefab;
		lobby.windowRecommandPrefab = windowRecommandPrefab;
		scroll.contentPrefab = themeItemPrefab;
		Picture("bg", canvas, "lobbyBg");
		// Program's drag command finds the content object below by its scrollContent tag.
		GameObject view = Obj("scrollView", canvas, "scrollRect");
		view.AddComponent<ScrollRect>();
		Obj("content", view, "scrollContent");
		Label("txtRecord", canvas);
		Label("uiLabelRecord", canvas, "uiLabelRecord");
		Label("txtTotalScore", canvas);
		Label("uiLabelTotalScore", canvas, "uiLabelTotalScore");
		Label("txtItemPoint", canvas, "txtItemPoint");
		Label("uiLabelItemPointCount", canvas, "uiLabelItemPointCount");
		Gauge(canvas, bar);
		Btn("btnStart", canvas, lobby, "BtnStart", fx: true);
		GameObject gallery = Btn("btnGallery", canvas, lobby, "BtnGallery", fx: true);
		Label("uiLabelBadgeNew", gallery, "badgeNew").text = "NEW";
		lobby.badgeGalleryNew = Picture("badgeGalleryNew", gallery).gameObject;
		Btn("btnSetting", canvas, lobby, "BtnSetting", fx: true);
		Btn("btnAchievement", canvas, lobby, "BtnAchievement");
		Btn("btnRank", canvas, lobby, "BtnRank");
		Btn("btnAd", canvas, lobby, "BtnAd");
		Btn("btnFacebook", canvas, lobby, "BtnFacebook");
		Btn("btnGetPoint", canvas, lobby, "BtnGetPoint");
		// Set after Btn has parented the button, so this position is relative to the canvas.
		// Objects left unplaced stay at the world origin, because SetParent keeps a new object's
		// world position.
		Btn("btnRemoveAd", canvas, lobby, "BtnRemoveAd").transform.localPosition = new Vector3(274, 170, 0);

		// A root object of its own, not under the canvas.
		GameObject gameAd = Obj("windowGameAd");
		windowGameAd window = Script<windowGameAd>(gameAd);
		gameAd.AddComponent<Animator>();
		Label("uiLabelTitle", gameAd);
		Label("uiLabelDownloadComment", gameAd);
		Label("btnLabelDownload", Btn("btnDownload", gameAd, window, "BtnGameDownload", fx: true, tag: "btnGameDownload"));
		Label("btnLabelClose", Btn("btnCloseGameAd", gameAd, window, "BtnClose", fx: true, tag: "btnCloseGameAd"));
		// Deactivated before LoadLevel awakes the scene. Until it is activated, windowGameAd stays
		// unawoken and Screen skips the whole window.
		gameAd.SetActive(false);
		GameObject showGameAd = Picture("btnGameAd", canvas).gameObject;
		// The target is a GameObject with a public SetActive, so Wire adds a direct listener with
		// the argument true. Tapping btnGameAd shows the window and awakes its scripts.
		Wire(showGameAd.AddComponent<Button>(), gameAd, "SetActive", true);
	}
}
