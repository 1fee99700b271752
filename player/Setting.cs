// 05_setting with its notice and loading windows, 06_credit and 07_gallery.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
	/// <summary>
	/// Built once in RegisterSetting. Setting gets the notice and loading windows, and Gallery gets
	/// the picture prefab.
	/// </summary>
	static GameObject windowNoticePrefab, windowLoadingPrefab, picturePrefab;

	static void RegisterSetting()
	{
		windowNoticePrefab = Prefab("windowNotice", o =>
		{
			windowNotice window = Script<windowNotice>(o);
			o.AddComponent<Animator>();
			Label("uiLabelNotice", o);
			Btn("btnSubmit", o, window, "BtnSubmit");
		});
		windowLoadingPrefab = Prefab("windowLoading", o =>
		{
			Script<loading>(o);
			o.AddComponent<Animator>();
		});
		picturePrefab = Prefab("picture", o =>
		{
			o.AddComponent<Image>();
			// Script returns the btnItemPicture it adds, which becomes the target. A public
			// BtnInfo is called directly; a private one is reached by SendMessage to the picture.
			Wire(o.AddComponent<Button>(), Script<btnItemPicture>(o), "BtnInfo");
			Label("uiLabelPictureInfomation", o);
		});
		Engine.Scenes["05_setting"] = Setting;
		Engine.Scenes["06_credit"] = Credit;
		Engine.Scenes["07_gallery"] = Gallery;
	}

	static void Setting()
	{
		GameObject canvas = RootCanvas();
		settingController setting = Script<settingController>(Obj("_settingController"));
		setting.blackScreen = blackScreenPrefab;
		// tutorialPrefab is the one RegisterLobby built, so Lobby and Setting share it.
		setting.tutorialPrefab = tutorialPrefab;
		setting.windowNoticePrefab = windowNoticePrefab;
		setting.windowLoadingPrefab = windowLoadingPrefab;
		// Nine plain labels, kept in no field.
		foreach (string name in new[] { "uiLabelTitle", "uiLabelComment", "uiLabelPanelLanguage", "uiLabelPanelBGM", "uiLabelPanelSFX",
			"uiLabelPanelTutorial", "uiLabelFacebook", "uiLabelLoadDataTitle", "uiLabelCreditTitle" })
			Label(name, canvas);
		Btn("btnEnglish", canvas, setting, "BtnEnglish", fx: true);
		Btn("btnKorean", canvas, setting, "BtnKorean", fx: true);
		// Each caption label is a child of its button, so it is hidden whenever the button is
		// inactive.
		Label("btnLabelBGMOn", Btn("btnBGMOn", canvas, setting, "BtnBGMOn", fx: true));
		Label("btnLabelBGMOff", Btn("btnBGMOff", canvas, setting, "BtnBGMOff", fx: true));
		Label("btnLabelSFXOn", Btn("btnSFXOn", canvas, setting, "BtnSFXOn", fx: true));
		Label("btnLabelSFXOff", Btn("btnSFXOff", canvas, setting, "BtnSFXOff", fx: true));
		// Object names and handlers differ here: tapping btnShowTutorial calls ShowTutorial,
		// btnShowCredit calls BtnCredit and btnLoadData calls BtnLoading.
		Label("btnLabelTutorial", Btn("btnShowTutorial", canvas, setting, "ShowTutorial", fx: true));
		Label("btnLabelCredit", Btn("btnShowCredit", canvas, setting, "BtnCredit", fx: true));
		Label("btnLabelFacebook", Btn("btnFacebook", canvas, setting, "BtnFacebook"));
		Label("btnLabelLoadData", Btn("btnLoadData", canvas, setting, "BtnLoading"));
		Btn("btnDebugLoad", canvas, setting, "DebugLoad");
		Btn("btnClose", canvas, setting, "BtnClose", fx: true);
	}

	static void Credit()
	{
		GameObject canvas = RootCanvas();
		creditController credit = Script<creditController>(Obj("_creditController"));
		credit.blackScreen = blackScreenPrefab;
		Label("uiLabelTitle", canvas);
		Picture("creditInfo", canvas);
		Btn("btnClose", canvas, credit, "BtnClose", fx: true);
	}

	static void Gallery()
	{
		GameObject canvas = RootCanvas();
		GameObject main = Obj("_galleryController");
		galleryController gallery = Script<galleryController>(main);
		// scrollRectPicture shares the controller's object and gets picturePrefab as its
		// contentPrefab.
		Script<scrollRectPicture>(main).contentPrefab = picturePrefab;
		gallery.blackScreen = blackScreenPrefab;
		Obj("bgBlack", canvas).AddComponent<Animator>();
		// Uses the same scrollView and content tags as the lobby, so the drag command works in
		// this scene too.
		GameObject view = Obj("scrollView", canvas, "scrollRect");
		view.AddComponent<ScrollRect>();
		Obj("content", view, "scrollContent");
		// The notice, topUI and bottomUI groups are kept on the controller. Setting one inactive
		// hides every label and button built under it.
		gallery.notice = Obj("notice", canvas);
		Label("uiLabelNoticeComment", gallery.notice);
		gallery.topUI = Obj("topUI", canvas);
		Label("uiLabelTitle", gallery.topUI);
		Btn("btnClose", gallery.topUI, gallery, "BtnClose", fx: true);
		gallery.bottomUI = Obj("bottomUI", canvas);
		Btn("btnPrevious", gallery.bottomUI, gallery, "BtnPrevious", fx: true);
		Btn("btnNext", gallery.bottomUI, gallery, "BtnNext", fx: true);
		Btn("btnInfo", gallery.bottomUI, gallery, "BtnInfo", fx: true);
		// Unlike the grouped buttons, btnSubmit sits directly on the canvas, and its GameObject is
		// kept in a field.
		gallery.btnSubmit = Btn("btnSubmit", canvas, gallery, "BtnSubmit", fx: true);
	}
}
