// 04_result with its review window, 08_resultGallery and 09_allClear.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
	static GameObject windowReviewPrefab;

	static void RegisterResult()
	{
		// Built once; Result hands it to each resultController together with the shared
		// blackScreen and windowRecommand prefabs.
		windowReviewPrefab = Prefab("windowReview", o =>
		{
			windowReview window = Script<windowReview>(o);
			o.AddComponent<Animator>();
			Label("uiLabelReview", o);
			Label("uiLabelRewardNotice", o);
			// With fx, each button also gets fxBtns and an Animator.
			Label("btnLabelReview", Btn("btnReview", o, window, "BtnGoogleReview", fx: true, tag: "btnGoogleReview"));
			Label("btnLabelClose", Btn("btnLater", o, window, "BtnClose", fx: true, tag: "btnCloseWindowReview"));
		});
		Engine.Scenes["04_result"] = Result;
		Engine.Scenes["08_resultGallery"] = ResultGallery;
		Engine.Scenes["09_allClear"] = AllClear;
	}

	static void Result()
	{
		GameObject canvas = RootCanvas();
		GameObject main = Obj("_resultController");
		resultController result = Script<resultController>(main);
		itemPointExpProgressBar bar = Script<itemPointExpProgressBar>(main);
		result.blackScreen = blackScreenPrefab;
		result.windowReviewPrefab = windowReviewPrefab;
		// windowRecommandPrefab comes from RegisterLobby. All Register methods run before any
		// scene is built, so it is set by now.
		result.windowRecommandPrefab = windowRecommandPrefab;
		Picture("bg", canvas);
		// Both result images are created active; the controller gets their GameObjects.
		result.resultImageSuccess = Picture("resultImageSuccess", canvas).gameObject;
		result.resultImageFail = Picture("resultImageFail", canvas).gameObject;
		result.uiLabelThemeName = Label("uiLabelThemeName", canvas);
		result.uiLabelStageNum = Label("uiLabelStageNum", canvas);
		result.uiLabelResult = Label("uiLabelResult", canvas);
		// The txt labels are made but kept in no field, unlike the uiLabel values beside them.
		Label("txtRecord", canvas);
		result.uiLabelRecord = Label("uiLabelRecord", canvas);
		Label("txtTotalScore", canvas);
		result.uiLabelTotalScore = Label("uiLabelTotalScore", canvas);
		Label("txtItemPoint", canvas, "txtItemPoint");
		Label("uiLabelItemPointCount", canvas, "uiLabelItemPointCount");
		GameObject gauge = Gauge(canvas, bar);
		Picture("maskBar", gauge);
		// btnStart calls BtnNextStage and, unlike btnRetry and btnLobby, has no button effect.
		Btn("btnStart", canvas, result, "BtnNextStage");
		Btn("btnRetry", canvas, result, "BtnRetry", fx: true);
		Btn("btnLobby", canvas, result, "BtnLobby", fx: true);
		// Btn returns the gallery button's object and the badge is made as its child; the
		// controller keeps the badge's GameObject.
		result.badgeGalleryNew = Picture("badgeGalleryNew", Btn("btnGallery", canvas, result, "BtnGallery", fx: true)).gameObject;
		Btn("btnPay", canvas, result, "BtnPay");
		Btn("btnSetting", canvas, result, "BtnSetting");
		Btn("btnAchievement", canvas, result, "BtnAchievement");
		Btn("btnRank", canvas, result, "BtnRank");
		Btn("btnAd", canvas, result, "BtnAd");
	}

	static void ResultGallery()
	{
		GameObject canvas = RootCanvas();
		// The controller sits on its own root object beside the canvas; the lobby button below is
		// wired to it.
		resultGalleryController gallery = Script<resultGalleryController>(Obj("_resultGalleryController"));
		Label("uiLabelTitle", canvas);
		Picture("themeImage", canvas);
		Label("uiTxtComment", canvas);
		Picture("txtImage_congratulation", canvas);
		Btn("btnLobby", canvas, gallery, "BtnLobby");
	}

	static void AllClear()
	{
		GameObject canvas = RootCanvas();
		allClearController allClear = Script<allClearController>(Obj("_allClearController"));
		Picture("endingImage", canvas);
		// Only creditImage is handed to the controller; endingImage and uiLabelThanks are kept in
		// no field.
		allClear.creditImage = Picture("creditImage", canvas).gameObject;
		Label("uiLabelThanks", canvas);
		Btn("btnLobby", canvas, allClear, "BtnLobby");
	}
}
