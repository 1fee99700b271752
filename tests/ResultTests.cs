/*
 * Drives the game through whole rounds and checks the 04_result scene and the scenes it hands off
 * to. Each test builds on the shared GameTest helpers (Launch, EnterLobby, OpenUpTo, StartRound,
 * ClearRound, FailRound) and on scripted Run commands such as taps, waits, drags and key presses.
 * It then asserts on saved progress in UserData, round values in GameData, the loaded scene, named
 * UI objects and text captured in output. Wait lengths matter, because a check is only valid once
 * the scene change or animation the wait covers has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests : GameTest
{
	/// <summary>
	/// Both lookups read the live scene, so they only work once an object with that name exists;
	/// Sprite returns the sprite's asset name.
	/// </summary>
	static string Label(string name) => Get<Text>(name).text;
	static string Sprite(string name) => Get<Image>(name).sprite.name;

	/// <summary>Opens the lobby on the given stage, plays it and clears it.</summary>
	static void ClearStage(int theme, int stage)
	{
		// No stage point is tapped, so the round played is whichever stage the lobby opens on
		// after OpenUpTo.
		Launch();
		OpenUpTo(theme, stage);
		Run("tap btnStart", "wait 2");
		StartRound();
		ClearRound();
	}

	[Fact]
	public void ClearingTheNewestStageRecordsAndOpensTheNext()
	{
		EnterLobby();
		StartRound();
		ClearRound();
		Assert.Equal("04_result", Application.loadedLevelName);
		// A first clear is expected to score between 90 and 100; as the newest stage it becomes
		// the record for theme 0, stage 0 and opens stage 1.
		int score = GameData.Score();
		Assert.InRange(score, 90, 100);
		Assert.Equal(score, UserData.Record(0, 0));
		Assert.Equal(1, UserData.OpenedStageId(0));
		// Experience gained is 100 plus 200 per full minute left, cast down to int; with 57
		// seconds left that is 100 + 0.95 * 200 = 290.
		Assert.Equal((int)(100 + GameData.LeftTime() / 60 * 200), UserData.ItemPointExp());
		Assert.Equal("Fruits", Label("uiLabelThemeName"));
		Assert.Equal("STAGE 1", Label("uiLabelStageNum"));
		Assert.Equal("SUCCESS", Label("uiLabelResult"));
		Assert.Equal(score.ToString(), Label("uiLabelRecord"));
		Assert.Equal(score.ToString(), Label("uiLabelTotalScore"));
		// The count stays at 5 because this clear's experience stays under 1000, the amount that
		// converts into a point (see ExperienceBonusCarriesIntoAPoint).
		Assert.Equal("5", Label("uiLabelItemPointCount"));
		Assert.Equal("bgSpriteClear", Sprite("bg"));
		Assert.NotNull(GameObject.Find("resultImageSuccess"));
		Assert.Null(GameObject.Find("resultImageFail"));
		Assert.Equal(score, googlePlayService.bestScore);
		// Start is enabled because the next stage is open, and tapping it goes straight into that
		// stage's round.
		Assert.Equal("btnStartAbleSprite", Sprite("btnStart"));
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("03_ingame", Application.loadedLevelName);
		Assert.Equal(1, GameData.PresentStageId());
	}

	[Fact]
	public void FailingShowsNoRecordAndRetries()
	{
		Language("ko-KR");
		EnterLobby();
		StartRound();
		FailRound();
		Assert.Equal("클리어 실패", Label("uiLabelResult"));
		Assert.Equal("스테이지 1", Label("uiLabelStageNum"));
		Assert.Equal("bgSpriteFail", Sprite("bg"));
		Assert.NotNull(GameObject.Find("resultImageFail"));
		// After a fail no record is written and stage 1 stays closed.
		Assert.Equal("0", Label("uiLabelRecord"));
		Assert.Equal(0, UserData.OpenedStageId(0));
		// With the next stage closed the start button is disabled, so tapping it leaves the scene
		// on 04_result; only retry replays stage 0.
		Assert.Equal("btnStartDisableSprite", Sprite("btnStart"));
		Run("tap btnStart", "wait 0.5");
		Assert.Equal("04_result", Application.loadedLevelName);
		Run("tap btnRetry", "wait 1");
		Assert.Equal("03_ingame", Application.loadedLevelName);
		Assert.Equal(0, GameData.PresentStageId());
	}

	[Fact]
	public void ReplayKeepsTheBestRecordAndLeadsOn()
	{
		Launch();
		// Stage 0 already holds 100 and stage 1 is open, so this replay cannot beat the record and
		// must not change what is open.
		UserData.SetRecord(0, 0, 100);
		UserData.SetRecord(0, 1, 0);
		// Tapping stagePoint0 picks stage 0 instead of the newest open stage the lobby would start
		// on.
		Run("tap btnStart", "wait 1.5", "tap contentItem0/stagePoints/stagePoint0");
		StartRound();
		Assert.Equal(0, GameData.PresentStageId());
		ClearRound();
		Assert.True(GameData.Score() < 100);
		Assert.Equal("100", Label("uiLabelRecord"));
		Assert.Equal(1, UserData.OpenedStageId(0));
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("03_ingame", Application.loadedLevelName);
		Assert.Equal(1, GameData.PresentStageId());
	}

	[Fact]
	public void ClearsSolveTheirAchievements()
	{
		EnterLobby();
		StartRound();
		ClearRound();
		Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_01", output.ToString());
		Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_22", output.ToString());
		Run("tap btnStart", "wait 2.5");
		// The second clear runs with 56 seconds taken off the timer; ID_02 must still be absent
		// after it and appear only after the third clear.
		Get<ingameTimer>("_mainController").DecreaseTimerValue(56);
		ClearRound();
		Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_23", output.ToString());
		Assert.DoesNotContain("ACHIEVEMENT_ID_02", output.ToString());
		Run("tap btnStart", "wait 2.5");
		ClearRound();
		Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_02", output.ToString());
	}

	[Fact]
	public void FirstClearOfAThemeOpensItsPicture()
	{
		// Clearing stage 2, the last of theme 0, opens theme 1 with a zero record for its first
		// stage and flags a new gallery picture.
		ClearStage(0, 2);
		Assert.True(UserData.IsNewGallery());
		Assert.NotNull(GameObject.Find("badgeGalleryNew"));
		Assert.Equal(1, UserData.OpenedThemeId());
		Assert.Equal(0, UserData.Record(1, 0));
		// Because a picture was opened, start leads to 08_resultGallery instead of the next round.
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("08_resultGallery", Application.loadedLevelName);
		Assert.Equal("Fruits", Label("uiLabelTitle"));
		Assert.Equal("stageTheme/theme_1", Sprite("themeImage"));
		Assert.StartsWith("A new illustration", Label("uiTxtComment"));
		Assert.Equal("spriteCongratulationEn", Sprite("txtImage_congratulation"));
		Run("tap btnLobby", "wait 0.1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
	}

	[Fact]
	public void ResultGalleryReturnsByItself()
	{
		Language("ko-KR");
		ClearStage(0, 2);
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("과일", Label("uiLabelTitle"));
		Assert.StartsWith("갤러리에", Label("uiTxtComment"));
		Assert.Equal("spriteCongratulationKor", Sprite("txtImage_congratulation"));
		// The gallery scene returns to the lobby by itself: it is still showing 19.8 seconds after
		// opening and gone 0.3 seconds later.
		Run("wait 19.8");
		Assert.Equal("08_resultGallery", Application.loadedLevelName);
		Run("wait 0.3");
		Assert.Equal("02_lobby", Application.loadedLevelName);
	}

	[Fact]
	public void LastStageOfTheLastThemeEndsTheGame()
	{
		// Clearing theme 2, stage 2 sets the all-clear flag, and start then opens the ending
		// scene.
		ClearStage(2, 2);
		Assert.True(UserData.IsAllClear());
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("09_allClear", Application.loadedLevelName);
		Assert.Equal("logoEn", Sprite("endingImage"));
		Assert.Equal("creditEn", Sprite("creditImage"));
		Assert.StartsWith("Thank you.", Label("uiLabelThanks"));
		// The ending is still showing after 28.8 seconds and has returned to the lobby by 29.1.
		Run("wait 28.8");
		Assert.Equal("09_allClear", Application.loadedLevelName);
		Run("wait 0.3");
		Assert.Equal("02_lobby", Application.loadedLevelName);
	}

	[Fact]
	public void ReviewWindowRewardsAReview()
	{
		EnterLobby();
		Get<purchaseResult>("_var").IapResult("productId1");
		UserData.SetItemPointCount(90);
		// An action count of 9 makes this clear the one that shows the review window; the counter
		// reads 2 afterwards.
		UserData.SetAppActionCount(9);
		StartRound();
		ClearRound();
		Assert.Equal(2, UserData.AppActionCount());
		Assert.Equal("Do you enjoy the game?\nPlease leave a review.", Label("uiLabelReview"));
		Assert.Equal("Write a review and get 20 points.", Label("uiLabelRewardNotice"));
		Assert.Equal("LATER", Label("btnLabelClose"));
		Run("tap btnReview", "wait 0.5");
		// 90 points plus the 20-point reward would be 110, so the expected 99 is the limit the
		// count is held to.
		Assert.Equal(99, UserData.ItemPointCount());
		Assert.Equal("99", Label("uiLabelItemPointCount"));
		Assert.True(PlayerPrefs.GetInt("isReviewed") == 1);
		Assert.Contains("open url " + Get<gameConfig>("_var").UrlGoogleReview(), output.ToString());
		Assert.Null(GameObject.Find("windowReview"));
	}

	[Fact]
	public void ReviewWindowCanWaitForLater()
	{
		EnterLobby();
		Get<purchaseResult>("_var").IapResult("productId1");
		UserData.SetAppActionCount(9);
		StartRound();
		ClearRound();
		// Later plays the window's exit animation first and only then removes the window, without
		// marking the game as reviewed.
		Run("tap btnLater", "wait 0.4");
		Assert.Equal("windowReview_out", Get<Animator>("windowReview").state);
		Run("wait 0.5");
		Assert.Null(GameObject.Find("windowReview"));
		Assert.False(UserData.IsReviewed());
	}

	[Fact]
	public void ReviewedPlayerGetsAnInterstitial()
	{
		EnterLobby();
		// A player who has already reviewed and reaches the same count gets an interstitial ad
		// instead of the review window.
		UserData.SetIsReviewed(true);
		UserData.SetAppActionCount(9);
		StartRound();
		ClearRound();
		Assert.Contains("interstitial ad", output.ToString());
		Assert.Null(GameObject.Find("windowReview"));
		Assert.Equal(2, UserData.AppActionCount());
	}

	[Fact]
	public void OtherButtonsLeaveOrReachTheServices()
	{
		EnterLobby();
		StartRound();
		ClearRound();
		// The rewarded ad is expected to add 10 to the 5 points left by the clear; the achievement
		// and leaderboard buttons only write to output, and pay opens a recommend window.
		Run("tap btnAd", "wait 1", "tap btnAchievement", "tap btnRank", "tap btnPay", "wait 0.1");
		Assert.Equal(15, UserData.ItemPointCount());
		Assert.Equal("15", Label("uiLabelItemPointCount"));
		Assert.Contains("achievements: ACHIEVEMENT_ID_22, ACHIEVEMENT_ID_01", output.ToString());
		Assert.Contains("leaderboard: best score " + UserData.TotalScore(), output.ToString());
		Assert.NotNull(GameObject.Find("Canvas/windowRecommand(Clone)"));
		// Gallery records 04_result as the previous scene, so its close button comes back here.
		Run("tap btnGallery", "wait 1");
		Assert.Equal("07_gallery", Application.loadedLevelName);
		Assert.Equal("04_result", GameData.PreviousScene());
		Run("tap btnClose", "wait 1");
		Assert.Equal("04_result", Application.loadedLevelName);
		Run("tap btnSetting", "wait 0.1");
		Assert.Equal("05_setting", Application.loadedLevelName);
		// After setting is closed, start runs another round, so a second clear happens before
		// leaving to the lobby.
		Run("tap btnClose", "wait 1", "tap btnStart", "wait 2.5");
		ClearRound();
		Run("tap btnLobby", "wait 1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
		// Leaving to the lobby switches the music back to bgmLobby.
		Assert.Equal("bgmLobby", Get<AudioSource>("_sound").clip.name);
	}

	[Fact]
	public void BackKeyReturnsToTheLobbyFromTheEndScenes()
	{
		AssertBackKeyLeadsToLobby("04_result", "08_resultGallery", "09_allClear");
	}

	[Fact]
	public void ReplayingACompletedThemeLeadsToTheLobby()
	{
		Launch();
		// OpenUpTo(1, 0) leaves theme 0 fully cleared; the drag and tap select its stage 2 for a
		// replay.
		OpenUpTo(1, 0);
		Run("tap btnStart", "wait 2", "drag 560", "wait 1", "tap contentItem0/stagePoints/stagePoint2");
		StartRound();
		Assert.Equal(2, GameData.PresentStageId());
		ClearRound();
		Assert.Equal(1, UserData.OpenedThemeId());
		// Replaying the last stage of a theme while the next theme is already open sends start to
		// the lobby, focused on theme 1, stage 0.
		Assert.Equal("btnStartAbleSprite", Sprite("btnStart"));
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
		Assert.Equal(1, GameData.PresentThemeId());
		Assert.Equal(0, GameData.PresentStageId());
	}

	[Fact]
	public void FailingAStageWhoseNextIsOpenStillLeadsOn()
	{
		Launch();
		OpenUpTo(1, 0);
		Run("tap btnStart", "wait 2", "drag 560", "wait 1", "tap contentItem0/stagePoints/stagePoint1");
		StartRound();
		FailRound();
		// A fail still enables start when the following stage is already open, and start then
		// plays that stage.
		Assert.Equal("btnStartAbleSprite", Sprite("btnStart"));
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("03_ingame", Application.loadedLevelName);
		Assert.Equal(2, GameData.PresentStageId());
		// Escape leaves the round for the lobby; failing stage 2, the theme's last, sends start to
		// the lobby at theme 1.
		Run("key escape", "wait 1.5", "drag 560", "wait 1", "tap contentItem0/stagePoints/stagePoint2");
		StartRound();
		FailRound();
		Assert.Equal("btnStartAbleSprite", Sprite("btnStart"));
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
		Assert.Equal(1, GameData.PresentThemeId());
	}

	[Fact]
	public void FailingTheLastStageAfterAllClearLeadsToTheEnd()
	{
		Launch();
		OpenUpTo(2, 2);
		UserData.SetRecord(2, 2, 50);
		// With all-clear already set, even a fail on the final stage sends start to the ending
		// scene.
		UserData.SetIsAllClear(true);
		Run("tap btnStart", "wait 2");
		StartRound();
		FailRound();
		Assert.Equal("btnStartAbleSprite", Sprite("btnStart"));
		Run("tap btnStart", "wait 0.1");
		Assert.Equal("09_allClear", Application.loadedLevelName);
	}

	[Fact]
	public void ExperienceBonusCarriesIntoAPoint()
	{
		EnterLobby();
		// 950 experience plus this clear's gain passes 1000 once, so one point is added to the 5
		// and the remainder, the gain minus 50, carries over.
		UserData.SetItemPointExp(950);
		StartRound();
		ClearRound();
		Assert.Equal(6, UserData.ItemPointCount());
		Assert.Equal((int)(100 + GameData.LeftTime() / 60 * 200) - 50, UserData.ItemPointExp());
	}

	[Fact]
	public void ScoreIsAtLeastOneForAClear()
	{
		Launch();
		GameData.SetIsClear(true);
		// Clear scores follow the time left: 30 seconds give 50, half a second still gives 1 as
		// the floor for any clear, and a non-clear scores 0.
		GameData.SetLeftTime(30);
		Assert.Equal(50, GameData.Score());
		GameData.SetLeftTime(0.5f);
		Assert.Equal(1, GameData.Score());
		GameData.SetIsClear(false);
		Assert.Equal(0, GameData.Score());
	}

	[Fact]
	public void SetRecordKeepsTheBestAppendsAndOpensThemes()
	{
		Launch();
		// A lower later score leaves the best record; recording the next stage opens it, and
		// recording theme 1 opens that theme and stores its records as a string in PlayerPrefs.
		UserData.SetRecord(0, 0, 60);
		UserData.SetRecord(0, 0, 40);
		Assert.Equal(60, UserData.Record(0, 0));
		UserData.SetRecord(0, 1, 30);
		Assert.Equal(1, UserData.OpenedStageId(0));
		Assert.Equal(30, UserData.Record(0, 1));
		UserData.SetRecord(1, 0, 0);
		Assert.Equal(1, UserData.OpenedThemeId());
		Assert.Equal("0", PlayerPrefs.GetString("themeId1RecordArray"));
		// Total score sums every record: 60 + 30 + 0 = 90.
		Assert.Equal(90, UserData.TotalScore());
	}
}
