/*
 * Tests of the in-game scene, driven by the shared helpers' tap, wait and key commands. Most tests
 * reach a running round through Round, then read components by object name (the controller and
 * timer on _mainController, sound on _sound, data on _var) and check sprites, texts, animator
 * states, timer values and the loaded level. The waits carry the game's timing, and several tests
 * trace it step by step. VectorLength at the end supplies the length measure that one test needs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IngameTests : GameTest
{
	static ingameController Game => Get<ingameController>("_mainController");
	static ingameTimer Timer => Get<ingameTimer>("_mainController");
	static string Sprite(string name) => Get<Image>(name).sprite.name;
	/// <summary>
	/// Only the last clip played once is kept, so a later one-shot hides an earlier one.
	/// </summary>
	static AudioClip OneShot => Get<AudioSource>("_sound").lastOneShot;

	/// <summary>Into a round of the first stage, with the given item points.</summary>
	static void Round(int points = 5)
	{
		EnterLobby();
		// Points are set after the lobby stands and before the round starts. The default of 5
		// covers one clock (costs 2: 5 to 3) or one hint (costs 3: 5 to 2).
		UserData.SetItemPointCount(points);
		StartRound();
	}

	[Fact]
	public void IntroShowsTheStageBeforeTheRound()
	{
		EnterLobby();
		// Waiting 1 s lands inside the intro; with the 1.5 s below it adds up to the 2.5 s that
		// StartRound waits.
		Run("tap btnStart", "wait 1");
		Assert.Equal("Fruits", Get<Text>("uiLabelThemeName").text);
		// The intro label may read STAGE1 or STAGE 1, while the always-shown label must be exactly
		// STAGE 1.
		Assert.Matches("^STAGE ?1$", Get<Text>("uiLabelStageNum").text);
		Assert.Equal("Find the one icon that differs!", Get<Text>("uiLabelNotice").text);
		Assert.Null(GameObject.Find("itemBar"));
		Assert.Equal("Fruits", Get<Text>("uiLabelThemeNameAlways").text);
		Assert.Equal("STAGE 1", Get<Text>("uiLabelStageNumAlways").text);
		Assert.Equal("TIME", Get<Text>("txtTime").text);
		Assert.Equal("Catch the bugs for points", Get<Text>("uiLabelNoticeAlways").text);
		Run("wait 1.5");
		Assert.NotNull(GameObject.Find("itemBar"));
		Assert.Equal(string.Empty, Get<Text>("uiLabelThemeName").text);
	}

	[Fact]
	public void RoundShowsOneOddIconAndRunsTheTimer()
	{
		Round();
		GameObject[] icons = GameObject.FindGameObjectsWithTag("btnIcon");
		Assert.Equal(4, icons.Length);
		// Each icon is expected two levels under contentLayer.
		Assert.All(icons, i => Assert.Equal("contentLayer", i.transform.parent.parent.name));
		GameObject odd = Assert.Single(icons, i => i.GetComponent<btnIcon>().IsIncorrect());
		// Only the odd icon carries a variant suffix, 1 to 3; the other three share the base
		// sprite.
		Assert.Matches("^btnSprite/btn1_1_[123]$", odd.GetComponent<Image>().sprite.name);
		Assert.All(icons.Where(i => i != odd), i => Assert.Equal("btnSprite/btn1_1", i.GetComponent<Image>().sprite.name));
		Assert.Equal("ingameItemBar_in", Get<Animator>("itemBar").state);
		Assert.Equal("ingameTimeBar_in", Get<Animator>("timeBar").state);
		AudioSource music = Get<AudioSource>("_sound");
		Assert.Equal("bgmIngame", music.clip.name);
		Assert.True(music.isPlaying);
		Run("wait 30");
		// The round lasts 60 s (TimeOverFailsTheStage fails it after wait 60), so 30 s in the
		// gauge should be near half. The lower bound 0.48 leaves room for time that ran before
		// this wait.
		Assert.InRange(Get<Transform>("timerGage").localScale.x, 0.48f, 0.5f);
		Assert.Equal(0, Get<Image>("timerGage").color.g);
		Run("wait 18");
		// By 48 s the gauge must be full red. This compares all four fields of the Color struct.
		Assert.Equal(new Color(1, 0, 0, 1), Get<Image>("timerGage").color);
	}

	[Fact]
	public void TappingTheOddIconClearsTheStage()
	{
		Round();
		string odd = OddIcon;
		Run("tap " + odd, "wait 0.05");
		float left = Timer.TimerValue();
		Assert.True(GameData.IsClear());
		// The left time is recorded at the moment of clearing. The equality one second later shows
		// the timer stopped.
		Assert.Equal(left, GameData.LeftTime());
		Assert.Single(GameObject.FindGameObjectsWithTag("btnIcon"));
		Assert.Equal("clearTxt1_en", Sprite("clearTxt1"));
		Assert.NotNull(GameObject.Find("frontFxLayer/fxSuccess(Clone)"));
		Run("wait 1");
		Assert.Equal(left, Timer.TimerValue());
		Assert.Equal("bgmClear", OneShot.name);
		// The odd icon must end within 180 units of its parent's origin, measured in x and y only.
		Assert.InRange(GameObject.Find(odd).transform.localPosition.magnitude(), 0, 180);
		Run("wait 5");
		// The level changes about 6.05 s after the tap.
		Assert.Equal("04_result", Application.loadedLevelName);
	}

	[Fact]
	public void TappingAnotherIconCostsTime()
	{
		Round();
		string other = GameObject.FindGameObjectsWithTag("btnIcon").First(i => !i.GetComponent<btnIcon>().IsIncorrect()).name;
		float before = Timer.TimerValue();
		Run("tap " + other);
		// A wrong tap costs 30 s. The extra 0.1 allows for the timer ticking in the same frame.
		Assert.InRange(Timer.TimerValue(), before - 30.1f, before - 30);
		Assert.NotNull(GameObject.Find("bg/bgAlert(Clone)"));
		Assert.Equal("sfxIncorrect", OneShot.name);
		Run("wait 1.1");
		Assert.Null(GameObject.Find("bgAlert(Clone)"));
		Assert.Equal("03_ingame", Application.loadedLevelName);
	}

	[Fact]
	public void TimeOverFailsTheStage()
	{
		Round();
		Run("wait 60");
		Assert.False(GameData.IsClear());
		Assert.Equal("ingameItemBar_out", Get<Animator>("itemBar").state);
		Assert.Equal("ingameTimeBar_out", Get<Animator>("timeBar").state);
		Assert.Equal("TIME OVER", Get<Text>("txt_timeOver").text);
		Assert.Equal("Try again!", Get<Text>("txt_comment").text);
		Assert.Empty(GameObject.FindGameObjectsWithTag("btnIcon"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("bug"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("paint"));
		Run("wait 2");
		Assert.Equal("04_result", Application.loadedLevelName);
	}

	[Fact]
	public void ClockStopsTheTimerForFiveSeconds()
	{
		Round();
		Run("tap btnItemClock");
		Assert.Equal(3, UserData.ItemPointCount());
		float stopped = Timer.TimerValue();
		Run("wait 2");
		Assert.Equal("3", Get<Text>("uiLabelFxClockTimer").text);
		// Trace: tap at 0 s, wait 2 s and the countdown reads 3. The second tap during the effect
		// charges nothing, and the timer is still frozen at 4.5 s.
		Run("tap btnItemClock", "wait 2.5");
		Assert.Equal(3, UserData.ItemPointCount());
		Assert.Equal(stopped, Timer.TimerValue());
		// At 5.7 s the five-second stop is over, so the timer runs again and the effect is gone.
		Run("wait 1.2");
		Assert.True(Timer.TimerValue() < stopped);
		Assert.Null(GameObject.Find("fxClock"));
	}

	[Fact]
	public void ClearWhileTheClockRunsStaysCleared()
	{
		Round();
		// This leaves 1 s on the timer. The clock's 5 s stop outlasts the 4.8 s wait, so the round
		// is still alive when ClearRound taps.
		Timer.DecreaseTimerValue(Timer.TimerValue() - 1);
		Run("tap btnItemClock", "wait 4.8");
		ClearRound();
		Assert.True(GameData.IsClear());
		Assert.Equal("04_result", Application.loadedLevelName);
	}

	[Fact]
	public void ClockWithTooFewPointsOnlyTouches()
	{
		// One point is below the clock's cost of 2, so the item shows disabled and a tap only
		// animates.
		Round(points: 1);
		Assert.Equal("itemClockSpriteDisable", Sprite("btnItemClock"));
		float before = Timer.TimerValue();
		Run("tap btnItemClock", "wait 1");
		Assert.Equal("btn_touch", Get<Animator>("btnItemClock").state);
		Assert.Null(GameObject.Find("fxClock"));
		Assert.Equal(1, UserData.ItemPointCount());
		Assert.True(Timer.TimerValue() < before);
	}

	[Fact]
	public void HintShowsTheOddIconForTwoSeconds()
	{
		Round();
		// The variant digit of the odd icon's sprite names the matching hint picture.
		string variant = Get<Image>(OddIcon).sprite.name.Substring("btnSprite/btn1_1_".Length);
		Run("tap btnItemHint");
		Assert.Equal(2, UserData.ItemPointCount());
		Assert.Equal("hint/hint1_1_" + variant + "_1", Sprite("hintSource"));
		Run("wait 1.5");
		Assert.NotNull(GameObject.Find("fxHint"));
		// The hint is still up at 1.5 s and gone by 2.6 s. The second tap, with only 2 points
		// against a cost of 3, opens nothing and charges nothing.
		Run("wait 1.1");
		Assert.Null(GameObject.Find("fxHint"));
		Run("tap btnItemHint", "wait 0.1");
		Assert.Null(GameObject.Find("fxHint"));
		Assert.Equal(2, UserData.ItemPointCount());
	}

	[Fact]
	public void TappedHintCloses()
	{
		Round();
		Run("tap btnItemHint", "wait 0.1", "tap fxHint", "wait 0.6");
		Assert.Null(GameObject.Find("fxHint"));
	}

	[Fact]
	public void BugsGivePointsOrPaint()
	{
		Round();
		// Trace: 950 + 100 for a point bug = 1050. This passes 1000, so one point is added (5 to
		// 6) and 50 exp carries over.
		UserData.SetItemPointExp(950);
		TapBug("iconSpritePoint");
		Assert.Equal(50, UserData.ItemPointExp());
		Assert.Equal(6, UserData.ItemPointCount());
		Assert.Equal("6", Get<Text>("uiLabelItemPointCount").text);
		TapBug("iconSpritePaint");
		Assert.Equal(1, UserData.PaintTouchCount());
		// The paint bug must unlock the achievement, as reported in the output text.
		Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_27", output.ToString());
		Assert.NotNull(GameObject.Find("bugLayer/paint"));
		Run("wait 5.1");
		Assert.Null(GameObject.Find("paint"));
	}

	/// <summary>Waits for a bug, and for its change when it shows the other face, then taps it twice.</summary>
	static void TapBug(string face)
	{
		// The loop polls for at most 400 × 0.05 = 20 s and stops as soon as a bug appears.
		for (int i = 0; i < 400 && GameObject.Find("bugLayer/bug") == null; i++) Run("wait 0.05");
		Run("wait 0.1");
		// A bug shows the other face about 6 s after it appears (see
		// UntouchedBugChangesTwiceAndGoes), so 6.1 s reaches it.
		if (Sprite("bugLayer/bug") != face) Run("wait 6.1");
		Assert.Equal(face, Sprite("bugLayer/bug"));
		Run("tap bugLayer/bug", "wait 0.1", "tap bugLayer/bug", "wait 0.5");
	}

	[Fact]
	public void UntouchedBugChangesTwiceAndGoes()
	{
		Round();
		for (int i = 0; i < 400 && GameObject.Find("bug") == null; i++) Run("wait 0.05");
		Run("wait 0.1");
		GameObject bug = GameObject.Find("bug");
		string first = bug.GetComponent<Image>().sprite.name;
		// Timeline from first sight: the face changes by 6.2 s, is back by 9.3 s, and the bug is
		// gone by 15.4 s.
		Run("wait 6.1");
		Assert.NotEqual(first, bug.GetComponent<Image>().sprite.name);
		Run("wait 3.1");
		Assert.Equal(first, bug.GetComponent<Image>().sprite.name);
		Run("wait 6.1");
		// The reference held from before must now test false, which means the bug object was
		// destroyed.
		Assert.False(bug);
	}

	[Fact]
	public void BackKeyReturnsToTheLobby()
	{
		Round();
		Run("key escape", "wait 0.1");
		Assert.Equal("02_lobby", Application.loadedLevelName);
	}

	[Fact]
	public void GetBugCarriesOverAtTheMaximum()
	{
		Round();
		UserData.SetItemPointExp(800);
		// Each bug adds 100 exp: 800 to 900 with the count unchanged. The next one reaches 1000,
		// resets exp to 0 and adds one point.
		Game.GetBug();
		Assert.Equal(900, UserData.ItemPointExp());
		Assert.Equal(5, UserData.ItemPointCount());
		Game.GetBug();
		Assert.Equal(0, UserData.ItemPointExp());
		Assert.Equal(6, UserData.ItemPointCount());
	}

	[Fact]
	public void PenaltyStopsAtZeroAndTimeRunsOutOnce()
	{
		Round();
		// The penalty clamps at zero rather than going negative.
		Timer.DecreaseTimerValue(100);
		Assert.Equal(0, Timer.TimerValue());
		Run("wait 1");
		// After a second at zero, exactly one time-over effect must exist, so running out is
		// handled once and not every frame.
		Assert.Equal(1, GameObject.Find("rearFxLayer").transform.childCount);
		Assert.Equal("bgmFail", OneShot.name);
	}

	[Fact]
	public void ItemsCostExactlyTheirValue()
	{
		// With 2 points the hint (cost 3) is refused, and the clock (cost 2) spends them all. Then
		// exactly 3 points buy the hint and leave 0.
		Round(points: 2);
		Run("tap btnItemHint");
		Assert.Null(GameObject.Find("fxHint"));
		Run("tap btnItemClock");
		Assert.NotNull(GameObject.Find("fxClock"));
		Assert.Equal(0, UserData.ItemPointCount());
		UserData.SetItemPointCount(3);
		Run("tap btnItemHint");
		Assert.NotNull(GameObject.Find("fxHint"));
		Assert.Equal(0, UserData.ItemPointCount());
	}
}

static class VectorLength
{
	/// <summary>
	/// This measures length in the x-y plane and ignores z. The Vector3 in use defines no magnitude
	/// member.
	/// </summary>
	public static float magnitude(this Vector3 v) => (float)System.Math.Sqrt(v.x * v.x + v.y * v.y);
}
