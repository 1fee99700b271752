/*
 * Checks the 01_title scene after launch: the language taken from the system on first launch and
 * kept afterwards, the title sprites, the version label, the lobby music, the cheat sequence for
 * develop mode, and escape quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LaunchReachesTheTitleInTheSystemLanguage()
	{
		Language("en-US");
		Launch();
		Assert.Equal("01_title", Application.loadedLevelName);
		Assert.Equal("spriteTitleEng", Get<Image>("title").sprite.name);
		Assert.Equal("spriteTxtStartEng", Get<Image>("start").sprite.name);
		Assert.EndsWith("ver " + Get<gameConfig>("_var").Ver(), Get<Text>("uiLabelBi").text);
		AudioSource music = Get<AudioSource>("_sound");
		Assert.Equal("bgmLobby", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void SecondLaunchKeepsTheFirstLanguageAndRecords()
	{
		// The language is fixed on the first launch, so a second launch under ko-KR keeps english
		// along with the saved records.
		Language("en-US");
		Launch();
		UserData.SetRecord(0, 1, 0);
		UserData.SetRecord(0, 0, 70);
		Language("ko-KR");
		Launch();
		Assert.Equal("english", UserData.Language());
		Assert.Equal("spriteTitleEng", Get<Image>("title").sprite.name);
		Assert.Equal(70, UserData.Record(0, 0));
		Assert.Equal(1, UserData.OpenedStageId(0));
	}

	[Fact]
	public void FirstLaunchInKoreanSpeaksKorean()
	{
		Language("ko-KR");
		Launch();
		Assert.Equal("korean", UserData.Language());
		Assert.Equal("spriteTitleKor", Get<Image>("title").sprite.name);
	}

	[Fact]
	public void CheatCodeTurnsDevelopModeOn()
	{
		Launch();
		// Only the taps 2, 3, 1, 2, 3 followed by btnCheat switch to develop mode; the different
		// order in the next test keeps live mode.
		Run("tap btnCheat2", "tap btnCheat3", "tap btnCheat1", "tap btnCheat2", "tap btnCheat3", "tap btnCheat");
		Assert.Equal("develop", Get<gameConfig>("_var").AppMode());
		Assert.Contains(">> Develop mode start", Get<Text>("uiLabelDebug").text);
	}

	[Fact]
	public void OtherSequenceLeavesLiveMode()
	{
		Launch();
		Run("tap btnCheat1", "tap btnCheat2", "tap btnCheat3", "tap btnCheat1", "tap btnCheat2", "tap btnCheat");
		Assert.Equal("live", Get<gameConfig>("_var").AppMode());
		Assert.Equal(string.Empty, Get<Text>("uiLabelDebug").text);
	}

	[Fact]
	public void BackKeyOnTitleEndsTheProgram()
	{
		Launch();
		// Escape on the title asks the engine to quit.
		Run("key escape");
		Assert.True(Engine.QuitRequested);
	}
}
