/*
 * Tests of the lobby scene: the tutorial, the theme carousel and its stage points, the start
 * button, and the buttons that lead to other scenes and services. Many tests seed records through
 * UserData after Launch and before tapping into the lobby, so the lobby builds from the seeded
 * data. Others call the lobby and scroll controllers directly. Service effects are checked through
 * the lines written to the captured output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : GameTest
{
	static lobbyController Lobby => Get<lobbyController>("_mainController");
	static scrollRect Scroll => Get<scrollRect>("_mainController");
	static string StartSprite => Get<Image>("btnStart").sprite.name;
	/// <summary>
	/// Each theme's carousel item holds its stage points under stagePoints, indexed from 0.
	/// </summary>
	static string PointSprite(int theme, int stage) => Get<Image>("contentItem" + theme + "/stagePoints/stagePoint" + stage).sprite.name;

	[Fact]
	public void FirstLaunchShowsTheTutorialUntilNever()
	{
		EnterLobby();
		Assert.Equal("tutorial_en", Get<Image>("tutorial").sprite.name);
		Assert.Equal(GameObject.Find("Canvas").transform.position, GameObject.Find("tutorial").transform.position);
		Assert.Equal("Don't show again", Get<Text>("btnLabelNever").text);
		Run("tap btnNeverTutorial");
		Assert.False(UserData.IsTutorial());
		Assert.Equal("checkSpriteTrue", Get<Image>("btnNeverTutorial").sprite.name);
		// The never button toggles: the first tap clears IsTutorial, the second sets it again, and
		// the third clears it before closing.
		Run("tap btnNeverTutorial");
		Assert.True(UserData.IsTutorial());
		Assert.Equal("checkSprite", Get<Image>("btnNeverTutorial").sprite.name);
		Run("tap btnNeverTutorial", "tap btnCloseTutorial", "wait 0.5");
		Assert.Null(GameObject.Find("tutorial"));
		// The cleared flag persists in this test's prefs file, so entering the lobby again shows
		// no tutorial.
		EnterLobby();
		Assert.Equal("02_lobby", Application.loadedLevelName);
		Assert.Null(GameObject.Find("tutorial"));
	}

	[Fact]
	public void CarouselShowsTheFocusedThemeAndItsNeighbours()
	{
		Launch();
		UserData.SetRecord(0, 0, 45);
		// Score 0 marks stage 1 as opened but unplayed, the same way OpenUpTo marks the stage it
		// opens.
		UserData.SetRecord(0, 1, 0);
		UserData.SetItemPointExp(250);
		Run("tap btnStart", "wait 1.5");
		Assert.Equal("Fruits", Get<Text>("contentItem0/uiLabelThemeName").text);
		Assert.Equal("Animals", Get<Text>("contentItem1/uiLabelThemeName").text);
		// Only the focused theme and its neighbours exist; at theme 0 that is items 0 and 1.
		Assert.Null(GameObject.Find("contentItem2"));
		Assert.Equal("stageTheme/theme_1", Get<Image>("contentItem0/imageTheme").sprite.name);
		Assert.Equal("blankSprite", Get<Image>("contentItem1/imageTheme").sprite.name);
		Assert.Null(GameObject.Find("contentItem0/stagePoints/stagePoint3"));
		// 45 falls in the orange band (40–59), the opened stage shows basic, and the unrecorded
		// stage shows disabled.
		Assert.Equal("stageBtnOrange", PointSprite(0, 0));
		Assert.Equal("stageBtnBasic", PointSprite(0, 1));
		Assert.Equal("stageBtnDisable", PointSprite(0, 2));
		Assert.Equal(GameObject.Find("contentItem0/stagePoints/stagePoint1").transform.position,
			GameObject.Find("contentItem0/stagePoints/stageFocus").transform.position);
		// Focus falls on the opened stage 1, and its label is 1-based. The record shown is that
		// stage's 0, while the total is the sum, 45.
		Assert.Equal("STAGE 2", Get<Text>("contentItem0/uiLabelStageNum").text);
		Assert.Equal("0", Get<Text>("uiLabelRecord").text);
		Assert.Equal("45", Get<Text>("uiLabelTotalScore").text);
		Assert.Equal("5", Get<Text>("uiLabelItemPointCount").text);
		// Exp 250 out of the 1000 needed for a point gives a gauge of 0.25.
		Assert.Equal(0.25f, Get<Transform>("gageBar").localScale.x);
		Assert.Null(GameObject.Find("transition"));
	}

	[Fact]
	public void TappingARecordedStageMovesTheFocus()
	{
		Launch();
		UserData.SetRecord(0, 0, 70);
		UserData.SetRecord(0, 1, 0);
		Run("tap btnStart", "wait 1.5", "tap contentItem0/stagePoints/stagePoint0");
		Assert.Equal(0, UserData.FocusStageId(0));
		// The focus is also stored as text under focusArray.
		Assert.Equal("0", PlayerPrefs.GetString("focusArray"));
		Assert.Equal("STAGE 1", Get<Text>("contentItem0/uiLabelStageNum").text);
		Assert.Equal("70", Get<Text>("uiLabelRecord").text);
		Vector3 focus = GameObject.Find("contentItem0/stagePoints/stageFocus").transform.position;
		Assert.Equal(GameObject.Find("contentItem0/stagePoints/stagePoint0").transform.position, focus);
		// Stage 2 has no record, so tapping it keeps the focus and only plays the touch animation.
		Run("tap contentItem0/stagePoints/stagePoint2");
		Assert.Equal(0, UserData.FocusStageId(0));
		Assert.Equal(focus, GameObject.Find("contentItem0/stagePoints/stageFocus").transform.position);
		Assert.Equal("btn_touch", Get<Animator>("contentItem0/stagePoints/stagePoint2").state);
	}

	[Fact]
	public void SwipingToALockedThemeDisablesStart()
	{
		EnterLobby();
		// One page is 560 units wide; theme 1 has no records and so is locked.
		Run("drag -560", "wait 1");
		Assert.Equal(1, Scroll.FocusedThemeId());
		Assert.Equal(-560, GameObject.FindWithTag("scrollContent").transform.localPosition.x);
		Assert.Equal("btnStartSpriteDisable", StartSprite);
		Run("tap btnStart", "wait 1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
		Run("drag 560", "wait 1");
		Assert.Equal(0, Scroll.FocusedThemeId());
		Assert.Equal("btnStartSpriteAble", StartSprite);
	}

	[Fact]
	public void StartPlaysTheFocusedStage()
	{
		Launch();
		UserData.SetRecord(0, 1, 0);
		Run("tap btnStart", "wait 1.5", "tap btnStart", "wait 0.5");
		// Either object name counts as the transition being under way.
		Assert.NotNull(GameObject.Find("transition(Clone)") ?? GameObject.Find("blackScreen(Clone)"));
		Run("wait 0.5");
		Assert.Equal("03_ingame", Application.loadedLevelName);
		Assert.Equal(0, GameData.PresentThemeId());
		Assert.Equal(1, GameData.PresentStageId());
	}

	[Fact]
	public void GallerySettingAndBackKeyLeaveTheLobby()
	{
		Launch();
		UserData.SetIsNewGallery(true);
		Run("tap btnStart", "wait 1.5");
		Assert.NotNull(GameObject.Find("badgeGalleryNew"));
		Run("tap btnGallery", "wait 1");
		Assert.False(UserData.IsNewGallery());
		Assert.Equal("02_lobby", GameData.PreviousScene());
		Assert.Equal("07_gallery", Application.loadedLevelName);
		Run("key escape", "wait 1.5");
		Assert.Null(GameObject.Find("badgeGalleryNew"));
		Run("tap btnSetting", "wait 1");
		Assert.Equal("05_setting", Application.loadedLevelName);
		// Back from the setting scene returns to the lobby, and back again from the lobby leads to
		// the title.
		Run("key escape", "wait 1.5", "key escape", "wait 0.1");
		Assert.Equal("01_title", Application.loadedLevelName);
	}

	[Fact]
	public void GetPointsOpensTheRecommendation()
	{
		EnterLobby();
		Run("tap btnGetPoint", "wait 0.1");
		Assert.Equal("Get points\nTry our other games\nand have fun!", Get<Text>("uiLabelRecommand").text);
		Assert.Equal("Snowman\nFind the difference", Get<Text>("uiLabelApp1").text);
		Assert.Equal("NEXT TIME", Get<Text>("btnLabelNextTime").text);
		Run("tap btnSnowman", "tap btnApp3", "tap btnFood");
		gameConfig config = Get<gameConfig>("_var");
		// Removing \r makes the match independent of the platform's newline. The three URLs must
		// appear back to back in tap order.
		Assert.Contains("open url " + config.Url("snowman") + "\n" + "open url " + config.Url("app3") + "\n" + "open url " + config.Url("food"),
			output.ToString().Replace("\r", ""));
		Run("tap btnNextTime", "wait 1");
		Assert.Null(GameObject.Find("windowRecommand(Clone)"));
	}

	[Fact]
	public void GameAdDownloadRewardsAndCloses()
	{
		EnterLobby();
		Run("tap btnGameAd", "wait 0.1");
		Assert.Equal("NEW GAME", Get<Text>("uiLabelTitle").text);
		Assert.Equal(GameObject.Find("Canvas").transform.position, GameObject.Find("windowGameAd").transform.position);
		Run("tap btnDownload", "wait 0.5");
		Assert.True(UserData.IsGameDownload());
		Assert.True(PlayerPrefs.GetInt("isGameDownload") == 1);
		Assert.Contains("open url " + Get<gameConfig>("_var").Url47FindDifference(), output.ToString());
		// The download raises the count from the default 5 to 15 and saves the flag as int 1.
		Assert.Equal("15", Get<Text>("uiLabelItemPointCount").text);
		Assert.Null(GameObject.Find("windowGameAd"));
		// Closing the window on a later visit must not pay the reward again. The relaunch below
		// shows the flag is read back from the prefs file.
		Run("key escape", "wait 0.1", "tap btnStart", "wait 1.5", "tap btnGameAd", "wait 0.1", "tap btnCloseGameAd", "wait 1");
		Assert.Null(GameObject.Find("windowGameAd"));
		Assert.Equal(15, UserData.ItemPointCount());
		Launch();
		Assert.True(UserData.IsGameDownload());
	}

	[Fact]
	public void ServiceButtonsReachTheirServices()
	{
		EnterLobby();
		Run("tap btnFacebook", "tap btnAchievement", "tap btnRank", "tap btnAd", "wait 1", "tap btnRemoveAd", "wait 1");
		string said = output.ToString();
		Assert.Contains("open url " + Get<gameConfig>("_var").UrlFacebook(), said);
		Assert.Contains("achievements:", said);
		Assert.Contains("leaderboard: best score", said);
		Assert.Contains("rewarded ad", said);
		Assert.Equal("15", Get<Text>("uiLabelItemPointCount").text);
		Assert.Contains("purchase productId1: not paid", said);
		// While the purchase is unpaid the button stays in place; a successful purchase result
		// moves it out to (2000, 3000, 0).
		Assert.Equal(274, GameObject.Find("btnRemoveAd").transform.localPosition.x);
		Get<purchaseResult>("_var").IapResult("productId1");
		Assert.Equal(new Vector3(2000, 3000, 0), GameObject.Find("btnRemoveAd").transform.localPosition);
		Run("wait 1");
	}

	[Fact]
	public void CheckPlayAbleNeedsAnOpenedThemeAndStage()
	{
		EnterLobby();
		// CheckPlayAble runs before SetBtnStart so the sprite reflects the state just checked.
		Lobby.CheckPlayAble();
		Lobby.SetBtnStart();
		Assert.Equal("btnStartSpriteAble", StartSprite);
		UserData.SetFocusStageId(0, 1);
		Lobby.CheckPlayAble();
		Lobby.SetBtnStart();
		Assert.Equal("btnStartSpriteDisable", StartSprite);
		UserData.SetFocusStageId(0, 0);
		GameObject.FindWithTag("scrollContent").transform.localPosition = new Vector3(-560, 0, 0);
		Lobby.CheckPlayAble();
		Lobby.SetBtnStart();
		Assert.Equal("btnStartSpriteDisable", StartSprite);
	}

	[Fact]
	public void FocusedThemeRoundsToTheNearestPage()
	{
		EnterLobby();
		Transform content = GameObject.FindWithTag("scrollContent").transform;
		// -840 is exactly 1.5 pages of 560 and gives theme 1, while -841 gives theme 2, so a half
		// page goes to the lower index. -200 is under half a page and stays on 0.
		content.localPosition = new Vector3(-840, 0, 0);
		Assert.Equal(1, Scroll.FocusedThemeId());
		content.localPosition = new Vector3(-841, 0, 0);
		Assert.Equal(2, Scroll.FocusedThemeId());
		content.localPosition = new Vector3(-200, 0, 0);
		Assert.Equal(0, Scroll.FocusedThemeId());
	}

	[Fact]
	public void StagePointsShowTheirScoreBands()
	{
		// Score bands: 1–39 red, 40–59 orange, 60–79 yellow, 80 and up green, and 0 (opened,
		// unplayed) basic.
		foreach (var (scores, sprites) in new[] {
			(new[] { 39, 40, 59 }, new[] { "stageBtnRed", "stageBtnOrange", "stageBtnOrange" }),
			(new[] { 60, 79, 80 }, new[] { "stageBtnYellow", "stageBtnYellow", "stageBtnGreen" }),
			(new[] { 1, 0, 0 }, new[] { "stageBtnRed", "stageBtnBasic", "stageBtnBasic" }) })
		{
			Launch();
			// The test writes straight into the array that RecordArray returns and expects the
			// lobby, built after the next tap, to show those scores.
			for (int i = 0; i < 3; i++) UserData.RecordArray(0)[i] = scores[i];
			Run("tap btnStart", "wait 1.5");
			for (int i = 0; i < 3; i++) Assert.Equal(sprites[i], PointSprite(0, i));
		}
	}
}
