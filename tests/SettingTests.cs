/*
 * Exercises the setting, credit and gallery scenes reached from the lobby. Tests drive taps and
 * waits through Run, then read labels, sprite names, PlayerPrefs and UserData; EnterSetting is the
 * common entry. Some tests change UserData before entering a scene, because each scene shows the
 * saved choices when it opens. The restore tests first save a purchase to the cloud, then clear
 * local data with FreshPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingTests : GameTest
{
	static string Label(string name) => Get<Text>(name).text;
	static string Sprite(string name) => Get<Image>(name).sprite.name;
	/// <summary>
	/// Reads the gallery controller, which only exists while 07_gallery is loaded.
	/// </summary>
	static scrollRectPicture Pictures => Get<scrollRectPicture>("_galleryController");

	/// <summary>From the lobby to 05_setting.</summary>
	static void EnterSetting()
	{
		EnterLobby();
		Run("tap btnSetting", "wait 1");
	}

	[Fact]
	public void SettingShowsTheSavedChoices()
	{
		Launch();
		// Choices are saved before the scene is entered, so its buttons must open in the saved
		// state.
		UserData.SetLanguage("korean");
		UserData.SetIsBGM(false);
		Run("tap btnStart", "wait 1.5", "tap btnSetting", "wait 1");
		Assert.Equal("설정", Label("uiLabelTitle"));
		Assert.Equal("복원", Label("btnLabelLoadData"));
		Assert.Equal("btnOnSprite", Sprite("btnKorean"));
		Assert.Equal("btnOffSprite", Sprite("btnEnglish"));
		Assert.Equal("btnOnSprite", Sprite("btnBGMOff"));
		Assert.Equal("btnOffSprite", Sprite("btnBGMOn"));
		Assert.Equal("btnOnSprite", Sprite("btnSFXOn"));
	}

	[Fact]
	public void LanguageChangesEveryLabelAtOnce()
	{
		EnterSetting();
		// One tap stores the language and relabels the open scene at once; the lobby also uses it
		// after close.
		Run("tap btnKorean");
		Assert.Equal("korean", PlayerPrefs.GetString("language"));
		Assert.Equal("btnOnSprite", Sprite("btnKorean"));
		Assert.Equal("btnOffSprite", Sprite("btnEnglish"));
		Assert.Equal("언어", Label("uiLabelPanelLanguage"));
		Assert.Equal("켜기", Label("btnLabelSFXOn"));
		Run("tap btnClose", "wait 1.5");
		Assert.Equal("기록", Get<Text>("txtRecord").text);
		Assert.Equal("과일", Label("contentItem0/uiLabelThemeName"));
	}

	[Fact]
	public void MusicAndEffectsFollowTheirSwitches()
	{
		EnterSetting();
		AudioSource source = Get<AudioSource>("_sound");
		// Turning music off stops the source; turning it on saves 1 and restarts bgmLobby.
		Run("tap btnBGMOff", "wait 2");
		Assert.False(UserData.IsBGM());
		Assert.False(source.isPlaying);
		Run("tap btnBGMOn");
		Assert.True(PlayerPrefs.GetInt("isBGM") == 1);
		Assert.Equal("bgmLobby", source.clip.name);
		Assert.True(source.isPlaying);
		Run("tap btnSFXOff");
		Assert.False(UserData.IsSFX());
		// Clearing lastOneShot makes the next check see only sounds played afterwards: with SFX
		// off, taps play nothing, and once SFX is back on a tap plays sfxBtnClick.
		source.lastOneShot = null;
		Run("tap btnEnglish", "tap btnShowTutorial", "wait 1");
		Assert.Null(source.lastOneShot);
		Run("tap btnSFXOn", "tap btnEnglish");
		Assert.Equal("sfxBtnClick", source.lastOneShot.name);
	}

	[Fact]
	public void TutorialCreditStoreAndClose()
	{
		EnterSetting();
		// Each close goes back one level, from credit to setting and from setting to the lobby.
		Run("tap btnShowTutorial", "wait 0.5");
		Assert.Equal("tutorial_en", Sprite("Canvas/tutorial"));
		Run("tap btnCloseTutorial", "wait 0.5", "tap btnFacebook");
		Assert.Contains("open url " + Get<gameConfig>("_var").Url("facebook"), output.ToString());
		Run("tap btnShowCredit", "wait 1");
		Assert.Equal("06_credit", Application.loadedLevelName);
		Assert.Equal("CREDIT", Label("uiLabelTitle"));
		Assert.Equal("spriteEn", Sprite("creditInfo"));
		Run("tap btnClose", "wait 1");
		Assert.Equal("05_setting", Application.loadedLevelName);
		Run("tap btnClose", "wait 1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
	}

	[Fact]
	public void RestoreWithNothingSavedSaysSo()
	{
		EnterSetting();
		// Restore shows a loading window while it asks the cloud store; with no save, the window
		// closes after the wait and a notice opens that submit removes.
		Run("tap btnLoadData");
		Assert.NotNull(GameObject.Find("windowLoading"));
		Run("wait 1");
		Assert.Null(GameObject.Find("windowLoading"));
		Assert.Equal("No saved purchase was found.", Label("windowNotice/uiLabelNotice"));
		Run("tap btnSubmit", "wait 0.5");
		Assert.Null(GameObject.Find("windowNotice"));
	}

	[Fact]
	public void RestoreBringsASavedPurchaseBack()
	{
		Launch();
		Get<purchaseResult>("_var").IapResult("productId1");
		Run("wait 1");
		// The purchase is saved to the cloud and then local prefs are wiped, so only restore can
		// bring it back.
		FreshPrefs();
		EnterSetting();
		Run("tap btnLoadData", "wait 1");
		Assert.True(UserData.IsPurchasedRemoveAd());
		Assert.Equal("Your purchase is restored.", Label("uiLabelNotice"));
		Assert.Equal("LOADED", Label("btnLabelLoadData"));
		// A second restore, with the purchase already present, skips the loading window and shows
		// a different notice.
		Run("tap btnSubmit", "wait 0.5", "tap btnLoadData");
		Assert.Null(GameObject.Find("windowLoading"));
		Assert.Equal("결제 내역을 복구할 필요가 없습니다", Label("uiLabelNotice"));
	}

	[Fact]
	public void DebugLoadShowsOnlyInDevelopMode()
	{
		EnterSetting();
		Assert.Null(GameObject.Find("btnDebugLoad"));
		// Two escapes go back to the title, where the cheat sequence switches on develop mode;
		// only then does setting show btnDebugLoad.
		Run("key escape", "wait 1.5", "key escape", "wait 0.1");
		Run("tap btnCheat2", "tap btnCheat3", "tap btnCheat1", "tap btnCheat2", "tap btnCheat3", "tap btnCheat");
		Run("tap btnStart", "wait 1.5", "tap btnSetting", "wait 1");
		UserData.SetIsPurchasedRemoveAd(true);
		// Debug load saves to the cloud and prints the current purchase flag into the debug label.
		Run("tap btnDebugLoad", "wait 1");
		Assert.NotNull(googlePlayService.savedGame);
		Assert.True(UserData.IsSavedData());
		Assert.Contains("isPurchasedRemoveAd : True", Label("uiLabelDebug"));
	}

	[Fact]
	public void GalleryBeforeAnyClearShowsTheNotice()
	{
		EnterLobby();
		Run("tap btnGallery", "wait 1");
		Assert.Equal("GALLERY", Label("uiLabelTitle"));
		// With no cleared theme the gallery shows only a notice and no pictures.
		Assert.Equal("Clear a theme\nto open its picture.", Label("notice/uiLabelNoticeComment"));
		Assert.Null(GameObject.Find("contentItem1_1"));
	}

	[Fact]
	public void GalleryShowsTheClearedThemesPictures()
	{
		Launch();
		// OpenUpTo(2, 0) means themes 0 and 1 are cleared, so their pictures appear and theme 2's
		// do not.
		OpenUpTo(2, 0);
		Run("tap btnStart", "wait 2", "tap btnGallery", "wait 1");
		Assert.Null(GameObject.Find("notice"));
		Assert.Equal("pictures/picture1_1", Sprite("contentItem1_1"));
		Assert.Equal("pictures/picture2_2", Sprite("contentItem2_2"));
		Assert.Null(GameObject.Find("contentItem3_1"));
		Assert.Null(GameObject.Find("contentItem1_1/uiLabelPictureInfomation"));
		// Two taps on next end on focus 1, not 2, because focus stops at the last cleared theme;
		// two taps on previous return to 0.
		Run("tap btnNext", "wait 1", "tap btnNext", "wait 1");
		Assert.Equal(1, Pictures.FocusThemeId());
		Run("tap btnPrevious", "wait 1", "tap btnPrevious", "wait 1");
		Assert.Equal(0, Pictures.FocusThemeId());
		// Info hides the top and bottom bars and shows each picture's caption; submit brings the
		// bars back, and tapping a picture hides them again.
		Run("tap btnInfo");
		Assert.Null(GameObject.Find("topUI"));
		Assert.Null(GameObject.Find("bottomUI"));
		Assert.Equal("Fruit basket", Label("contentItem1_1/uiLabelPictureInfomation"));
		Assert.Equal("Animal friends", Label("contentItem2_2/uiLabelPictureInfomation"));
		Run("tap btnSubmit");
		Assert.NotNull(GameObject.Find("topUI"));
		Assert.Null(GameObject.Find("btnSubmit"));
		Assert.Null(GameObject.Find("contentItem1_1/uiLabelPictureInfomation"));
		Run("tap contentItem2_1");
		Assert.Null(GameObject.Find("topUI"));
		Run("tap btnSubmit", "tap btnClose", "wait 1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyReturnsToTheLobbyFromTheMenus()
	{
		AssertBackKeyLeadsToLobby("05_setting", "06_credit", "07_gallery");
	}

	[Fact]
	public void SetLoadDataReadsTheSavedPurchase()
	{
		EnterLobby();
		prefs prefs = Get<prefs>("_var");
		// An empty string keeps the purchase off; an encoded True turns it on and hides the
		// banner, and a later encoded False does not turn it back off.
		prefs.SetLoadData(string.Empty);
		Assert.False(UserData.IsPurchasedRemoveAd());
		prefs.SetLoadData(prefs.EncodeValue("False!"));
		Assert.False(UserData.IsPurchasedRemoveAd());
		prefs.SetLoadData(prefs.EncodeValue("True!"));
		Assert.True(UserData.IsPurchasedRemoveAd());
		Assert.False(Get<adsService>("_ads").bannerShown);
		prefs.SetLoadData(prefs.EncodeValue("False!"));
		Assert.True(UserData.IsPurchasedRemoveAd());
	}

	[Fact]
	public void PictureFocusRoundsAndStopsAtTheLastClearedTheme()
	{
		Launch();
		OpenUpTo(2, 0);
		Run("tap btnStart", "wait 2", "tap btnGallery", "wait 1");
		Transform content = GameObject.FindWithTag("scrollContent").transform;
		// An offset of -360 stays on theme 0 and -361 moves to theme 1, so the boundary lies
		// between them; far past the end, focus stops at theme 1 until all-clear allows theme 2.
		content.localPosition = new Vector3(-360, 0, 0);
		Assert.Equal(0, Pictures.FocusThemeId());
		content.localPosition = new Vector3(-361, 0, 0);
		Assert.Equal(1, Pictures.FocusThemeId());
		content.localPosition = new Vector3(-3000, 0, 0);
		Assert.Equal(1, Pictures.FocusThemeId());
		UserData.SetIsAllClear(true);
		Assert.Equal(2, Pictures.FocusThemeId());
	}

	[Fact]
	public void GalleryPictureCountCountsClearedThemes()
	{
		Launch();
		// The count equals the number of cleared themes: none at first, two after OpenUpTo(2, 0),
		// three once all-clear is set.
		Assert.Equal(0, GameData.GalleryPictureCount());
		OpenUpTo(2, 0);
		Assert.Equal(2, GameData.GalleryPictureCount());
		UserData.SetIsAllClear(true);
		Assert.Equal(3, GameData.GalleryPictureCount());
	}
}
