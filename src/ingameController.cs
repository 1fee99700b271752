/*
 * Runs one in-game stage. It shows the stage info briefly, then builds the puzzle content and
 * icons, times the round, spawns collectible bugs, sells clock and hint items for points, and ends
 * in a clear or a game over. Start caches components found on "_var", "_sound" and this object,
 * then starts ShowStageInfo, which calls GameStart after 1.5 seconds. Update runs three separate
 * countdowns, each gated by its flag (isBug, isFxHint, isFxClock), which the button handlers set
 * and clear. Item points and their experience live in userData; GetBug earns them, and BtnClock
 * and BtnHint spend them. The clear or fail state goes into gameData before the round ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable()]
public class ingameController : MonoBehaviour
{
	private xmlReader xmlReader;
	private sound sound;
	private gameConfig gameConfig;
	private gameData gameData;
	private userData userData;
	private ingameTimer ingameTimer;
	private itemPointExpProgressBar itemPointExpProgressBar;
	private ingameFxClear ingameFxClear;
	/// <summary>
	/// Variant number 1 to 3 picked in GameStart for the odd icon's sprite; BtnHint reuses it so
	/// the hint image matches that variant.
	/// </summary>
	private int btnIncorrectId;
	public UnityEngine.UI.Text uiLabelThemeName;
	public UnityEngine.UI.Text uiLabelStageNum;
	public UnityEngine.UI.Text uiLabelNotice;
	public GameObject itemBar;
	public UnityEngine.UI.Text uiLabelItemPointCount;
	public GameObject fxHintPrefab;
	/// <summary>
	/// While true, Update counts fxHintTimer down in seconds and closes the hint when it reaches
	/// zero.
	/// </summary>
	private bool isFxHint;
	private float fxHintTimer;
	/// <summary>
	/// While true, the round timer is paused, and Update counts fxClockTimer down to resume it.
	/// </summary>
	private bool isFxClock;
	private float fxClockTimer;
	public Sprite itemClockSprite;
	public Sprite itemClockSpriteDisable;
	public Sprite itemHintSprite;
	public Sprite itemHintSpriteDisable;
	public Sprite itemPointPanelSprite;
	public Sprite itemPointPanelSpriteDisable;
	public GameObject bugPrefab;
	/// <summary>
	/// Seconds until the next bug spawns; counted down by Update only while isBug is true.
	/// </summary>
	private float bugTimer;
	private bool isBug;
	public GameObject alertPrefab;
	public GameObject fxClockPrefab;
	public GameObject fxClearPrefab;
	public GameObject fxClearPrefab2;
	public GameObject fxFailPrefab;
	/// <summary>
	/// Cached in Start and used for the slide-in and slide-out animations of the two bars.
	/// </summary>
	private UnityEngine.Animator itemBarAnim;
	private UnityEngine.Animator timeBarAnim;
	
	public virtual void  Start()
	{
		// Find returns null when no object has that name, so a missing "_var" or "_sound" object
		// makes these lines throw.
		xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		sound = GameObject.Find("_sound").GetComponent<sound>();
		gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
		gameData = GameObject.Find("_var").GetComponent<gameData>();
		userData = GameObject.Find("_var").GetComponent<userData>();
		ingameTimer = GetComponent<ingameTimer>();
		itemPointExpProgressBar = GetComponent<itemPointExpProgressBar>();
		ingameFxClear = GetComponent<ingameFxClear>();
		itemBarAnim = GameObject.Find("itemBar").GetComponent<UnityEngine.Animator>();
		timeBarAnim = GameObject.Find("timeBar").GetComponent<UnityEngine.Animator>();
		SetUILabelLanguage();
		StartCoroutine(ShowStageInfo());
		// The first bug appears 8 to 12 seconds after the round starts, because Random.Range on
		// floats returns a value from -2 to 2.
		bugTimer = 10 + UnityEngine.Random.Range(- 2f, 2f);
		// All three countdowns stay off until GameStart or an item purchase sets their flags.
		isBug = false;
		isFxClock = false;
		isFxHint = false;
		gameData.SetPreviousScene("03_ingame");
	}
	
	
	public virtual void  SetUILabelLanguage()
	{
		// Fills the permanent labels with localized strings. The stage is shown 1-based, so
		// PresentStageId 0 displays as the stage word, a space and 1.
		GameObject.Find("txtTime").GetComponent<UnityEngine.UI.Text>().text = xmlReader.StringValue("time");
		GameObject.Find("uiLabelThemeNameAlways").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(((string)(String.Empty)), gameData.ThemeName(gameData.PresentThemeId()));
		GameObject.Find("uiLabelStageNumAlways").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(xmlReader.StringValue("stage"), " "), (gameData.PresentStageId() + 1));
		GameObject.FindWithTag("txtItemPoint").GetComponent<UnityEngine.UI.Text>().text = xmlReader.StringValue("point");
		GameObject.Find("uiLabelNotice").GetComponent<UnityEngine.UI.Text>().text = xmlReader.StringValue("ingameNotice");
		GameObject.Find("uiLabelNoticeAlways").GetComponent<UnityEngine.UI.Text>().text = xmlReader.StringValue("pointNotice");
	}
	
	
	public virtual void  Update()
	{
		if (isBug) {
			bugTimer -= Time.deltaTime;
			// Fires when the timer reaches zero or below, not only at exactly zero.
			if (!(bugTimer > 0)) {
				GameObject obj = ((GameObject)(Instantiate(bugPrefab, new Vector3(0, 0, 0), Quaternion.identity)));
				obj.GetComponent<RectTransform>().SetParent(GameObject.Find("bugLayer").GetComponent<RectTransform>());
				obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				// Integer Random.Range excludes its maximum, so x falls in -300..299 and y in
				// -400..399, relative to bugLayer.
				obj.GetComponent<RectTransform>().localPosition = new Vector3(UnityEngine.Random.Range(- 300, 300), UnityEngine.Random.Range(- 400, 400), 0);
				MonoBehaviour.print(RuntimeServices.op_Addition("bug x : ", obj.GetComponent<RectTransform>().localPosition.x));
				MonoBehaviour.print(RuntimeServices.op_Addition("bug y : ", obj.GetComponent<RectTransform>().localPosition.y));
				// The name "bug" is set on the spawned object; TouchBtnIncorrect and GameOver find
				// bugs by the "bug" tag.
				obj.name = "bug";
				// Resets to a fresh 8 to 12 second delay; any overshoot below zero is dropped.
				bugTimer = 10 + UnityEngine.Random.Range(- 2f, 2f);
			}
		}
		if (isFxHint) {
			fxHintTimer -= Time.deltaTime;
			if (!(fxHintTimer > 0)) {
				// The hint closes by itself when its time runs out. Clearing the flag stops
				// FxHintOut from starting again on the next frame.
				StartCoroutine(GameObject.Find("fxHint").GetComponent<fxHint>().FxHintOut());
				isFxHint = false;
			}
		}
		if (isFxClock) {
			fxClockTimer -= Time.deltaTime;
			if (!(fxClockTimer > 0)) {
				// The clock item's pause ends and the round timer resumes.
				ingameTimer.SetIsPlay(true);
				isFxClock = false;
			}
		}
	}
	
	
	public virtual void  GameStart()
	{
		// The content prefab is loaded by its content type number, for example "contentPrefab/3".
		string contentName = RuntimeServices.op_Addition(((string)(String.Empty)), gameData.PresentContentTypeNum());
		MonoBehaviour.print(RuntimeServices.op_Addition("/////////// contentName : ", contentName));
		GameObject prefab = ((GameObject)(Resources.Load(RuntimeServices.op_Addition("contentPrefab/", contentName))));
		GameObject obj = ((GameObject)(Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity)));
		obj.GetComponent<RectTransform>().SetParent(GameObject.FindWithTag("contentLayer").GetComponent<RectTransform>());
		obj.transform.localScale = new Vector3(1, 1, 1);
		// Placed at the Canvas position so the content sits centred like the effects.
		obj.GetComponent<RectTransform>().position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		obj.name = "contents";
		GameObject[] btnIcons = GameObject.FindGameObjectsWithTag("btnIcon");
		// Sprite names use 1-based theme and stage numbers. For example, theme 0 and stage 2 give
		// "btn1_3".
		string correctBtnFormat = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("btn", (gameData.PresentThemeId() + 1)), "_"), (gameData.PresentStageId() + 1));
		// Integer Range(1, 4) yields 1, 2 or 3. With id 2, the odd sprite from the example above
		// is "btn1_3_2".
		btnIncorrectId = UnityEngine.Random.Range(1, 4);
		string btnIncorrectFormat = RuntimeServices.op_Addition(RuntimeServices.op_Addition(correctBtnFormat, "_"), btnIncorrectId);
		// Picks 1 to Length-1 and matches it against icon names "btnIcon<n>". With 4 icons, only
		// btnIcon1 to btnIcon3 can be chosen. If no name matches, every icon gets the correct
		// sprite.
		int btnIncorrectIcon = UnityEngine.Random.Range(1, btnIcons.Length);
		Sprite correctSprite = ((Sprite)(Resources.Load(RuntimeServices.op_Addition("btnSprite/", correctBtnFormat), typeof(Sprite))));
		Sprite incorrectSprite = ((Sprite)(Resources.Load(RuntimeServices.op_Addition("btnSprite/", btnIncorrectFormat), typeof(Sprite))));
		// Every tagged icon gets a sprite and a flag. Pressing the flagged icon ends the stage,
		// and any other icon counts as a miss.
		foreach (GameObject icon in btnIcons) {
			if (icon.name == RuntimeServices.op_Addition("btnIcon", btnIncorrectIcon)) {
				icon.GetComponent<UnityEngine.UI.Image>().sprite = incorrectSprite;
				icon.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
				icon.GetComponent<btnIcon>().SetIsIncorrect(true);
			}
			else {
				icon.GetComponent<UnityEngine.UI.Image>().sprite = correctSprite;
				icon.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
				icon.GetComponent<btnIcon>().SetIsIncorrect(false);
			}
		}
		// The timer, bug spawning and bar animations all start only after the content and icons
		// are in place.
		ingameTimer.SetIsPlay(true);
		isBug = true;
		itemPointExpProgressBar.SetProgressBar();
		itemPointExpProgressBar.SetMask();
		sound.PlayBgm("ingame");
		ingameFxClear.SetFxIcon();
		itemBarAnim.Play("ingameItemBar_in");
		timeBarAnim.Play("ingameTimeBar_in");
	}
	
	
	public virtual void  BtnIncorrectPress()
	{
		StartCoroutine(TouchBtnIncorrect());
	}
	
	
	/// <summary>
	/// The clear path when the odd icon is found. It shuts down every running effect and the timer,
	/// then plays the clear effects.
	/// </summary>
	public virtual System.Collections.IEnumerator TouchBtnIncorrect()
	{
		GameObject[] btnIcons = GameObject.FindGameObjectsWithTag("btnIcon");
		GameObject[] bugs = GameObject.FindGameObjectsWithTag("bug");
		// Bug spawning stops first so Update cannot add a bug while the stage is being torn down.
		isBug = false;
		// The clock effect is removed and its flag cleared so Update will not restart the timer
		// after the stage has ended.
		if (isFxClock == true) {
			fxClock fxClock = GameObject.Find("fxClock").GetComponent<fxClock>();
			StartCoroutine(fxClock.SelfDestroy());
			isFxClock = false;
		}
		if (GameObject.Find("paint")) Destroy(GameObject.Find("paint"));
		if (bugs.Length >= 1) {
			foreach (GameObject bug in bugs) {
				Destroy(bug);
			}
		}
		foreach (GameObject icon in btnIcons) {
			// The odd icon stays on screen but loses its Button so it can't be pressed again. The
			// other icons are hidden at once, because Destroy only takes effect at the end of the
			// frame.
			if (icon.GetComponent<btnIcon>().IsIncorrect()) Destroy(icon.GetComponent<UnityEngine.UI.Button>());
			else {
				icon.SetActive(false);
				Destroy(icon);
			}
		}
		// The remaining time is read before the timer is stopped, and both it and the clear flag
		// are stored in gameData.
		gameData.SetIsClear(true);
		gameData.SetLeftTime(ingameTimer.TimerValue());
		ingameTimer.SetIsPlay(false);
		sound.StopBgm();
		ingameFxClear.IconToCenter();
		itemBarAnim.Play("ingameItemBar_out");
		timeBarAnim.Play("ingameTimeBar_out");
		// Two clear effects are centred on the Canvas, one behind the content on rearFxLayer and
		// one in front on frontFxLayer.
		GameObject fxCrear = ((GameObject)(Instantiate(fxClearPrefab, new Vector3(0, 0, 0), Quaternion.identity)));
		fxCrear.GetComponent<RectTransform>().SetParent(GameObject.Find("rearFxLayer").GetComponent<RectTransform>());
		fxCrear.transform.localScale = new Vector3(1, 1, 1);
		fxCrear.GetComponent<RectTransform>().position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		GameObject fxSuccess2 = ((GameObject)(Instantiate(fxClearPrefab2, new Vector3(0, 0, 0), Quaternion.identity)));
		fxSuccess2.GetComponent<RectTransform>().SetParent(GameObject.Find("frontFxLayer").GetComponent<RectTransform>());
		fxSuccess2.transform.localScale = new Vector3(1, 1, 1);
		fxSuccess2.GetComponent<RectTransform>().position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		// The clear sound plays 0.1 seconds after the effects appear.
		yield return new WaitForSeconds(0.1f);
		sound.PlaySfxClear();
	}
	
	
	public virtual void  TouchBtnCorrect()
	{
		// Pressing any regular icon is a miss. It shows an alert, plays a sound and takes
		// gameConfig's penalty off the timer.
		ShowAlert();
		sound.PlaySfxIncorrect();
		ingameTimer.DecreaseTimerValue(gameConfig.TimePenaltyValue());
	}
	
	
	public virtual System.Collections.IEnumerator ShowStageInfo()
	{
		// The item bar stays hidden for 1.5 seconds while the notice, stage and theme are shown.
		// This stage label has no space before the number, unlike the one in SetUILabelLanguage.
		itemBar.SetActive(false);
		uiLabelNotice.text = xmlReader.StringValue("ingameNotice");
		uiLabelStageNum.text = RuntimeServices.op_Addition(xmlReader.StringValue("stage"), (gameData.PresentStageId() + 1));
		uiLabelThemeName.text = RuntimeServices.op_Addition(((string)(String.Empty)), gameData.ThemeName(gameData.PresentThemeId()));
		yield return new WaitForSeconds(1.5f);
		itemBar.SetActive(true);
		SetUILabelItemCount();
		uiLabelNotice.text = ((string)(String.Empty));
		uiLabelStageNum.text = ((string)(String.Empty));
		uiLabelThemeName.text = ((string)(String.Empty));
		// Starts the round only after the labels are cleared and the item count and button sprites
		// are refreshed.
		GameStart();
	}
	
	
	public virtual void  TimeOver()
	{
		itemBarAnim.Play("ingameItemBar_out");
		timeBarAnim.Play("ingameTimeBar_out");
		StartCoroutine(GameOver());
	}
	
	
	/// <summary>
	/// The failure path. It stops bugs, records the failure, removes the clock effect, icons, bugs
	/// and paints, then shows the fail effect.
	/// </summary>
	public virtual System.Collections.IEnumerator GameOver()
	{
		isBug = false;
		gameData.SetIsClear(false);
		if (isFxClock == true) {
			fxClock fxClock = GameObject.Find("fxClock").GetComponent<fxClock>();
			StartCoroutine(fxClock.SelfDestroy());
			isFxClock = false;
		}
		sound.PlaySfxFail();
		GameObject[] btnIcons = GameObject.FindGameObjectsWithTag("btnIcon");
		GameObject[] bugs = GameObject.FindGameObjectsWithTag("bug");
		// Paints are collected by tag here, while TouchBtnIncorrect removes only one object found
		// by the name "paint".
		GameObject[] paints = GameObject.FindGameObjectsWithTag("paint");
		foreach (GameObject icon in btnIcons) {
			icon.SetActive(false);
			Destroy(icon);
		}
		if (bugs.Length >= 1) {
			foreach (GameObject bug in bugs) {
				Destroy(bug);
			}
		}
		if (paints.Length >= 1) {
			foreach (GameObject paint in paints) {
				Destroy(paint);
			}
		}
		GameObject fxFail = ((GameObject)(Instantiate(fxFailPrefab, new Vector3(0, 0, 0), Quaternion.identity)));
		fxFail.GetComponent<RectTransform>().SetParent(GameObject.Find("rearFxLayer").GetComponent<RectTransform>());
		fxFail.transform.localScale = new Vector3(1, 1, 1);
		fxFail.GetComponent<RectTransform>().position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		// The fail effect plays for 2 seconds before the result scene loads.
		yield return new WaitForSeconds(2);
		Application.LoadLevel("04_result");
	}
	
	
	public virtual void  SetUILabelItemCount()
	{
		uiLabelItemPointCount.text = RuntimeServices.op_Addition(((string)(String.Empty)), userData.ItemPointCount());
		// An item button shows its disabled sprite when points are below its cost. For example, 2
		// points against a clock cost of 3 shows the disabled clock.
		if (userData.ItemPointCount() < gameConfig.ClockItemValue()) GameObject.Find("btnItemClock").GetComponent<UnityEngine.UI.Image>().sprite = itemClockSpriteDisable;
		else GameObject.Find("btnItemClock").GetComponent<UnityEngine.UI.Image>().sprite = itemClockSprite;
		if (userData.ItemPointCount() < gameConfig.HintItemValue()) GameObject.Find("btnItemHint").GetComponent<UnityEngine.UI.Image>().sprite = itemHintSpriteDisable;
		else GameObject.Find("btnItemHint").GetComponent<UnityEngine.UI.Image>().sprite = itemHintSprite;
		// The point text turns red at zero or below and is dark grey otherwise; the Vector4
		// converts to a Color.
		if (userData.ItemPointCount() <= 0) {
			GameObject.FindWithTag("txtItemPoint").GetComponent<UnityEngine.UI.Text>().color = new Vector4(1, 0, 0, 1);
			GameObject.FindWithTag("uiLabelItemPointCount").GetComponent<UnityEngine.UI.Text>().color = new Vector4(1, 0, 0, 1);
		}
		else {
			GameObject.FindWithTag("txtItemPoint").GetComponent<UnityEngine.UI.Text>().color = new Vector4(0.3f, 0.3f, 0.3f, 1);
			GameObject.FindWithTag("uiLabelItemPointCount").GetComponent<UnityEngine.UI.Text>().color = new Vector4(0.3f, 0.3f, 0.3f, 1);
		}
	}
	
	
	public virtual void  BtnClock()
	{
		// The button's touch feedback plays even when the purchase is refused.
		GameObject.Find("btnItemClock").GetComponent<fxBtns>().Touched();
		// A purchase needs enough points and no clock effect already running, so one clock can't
		// be stacked on another.
		if (userData.ItemPointCount() >= gameConfig.ClockItemValue() && !isFxClock) {
			GameObject obj = ((GameObject)(Instantiate(fxClockPrefab, new Vector3(0, 0, 0), Quaternion.identity)));
			obj.GetComponent<RectTransform>().SetParent(GameObject.Find("Canvas").GetComponent<RectTransform>());
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.GetComponent<RectTransform>().position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
			// The name "fxClock" is what TouchBtnIncorrect and GameOver use to find and remove
			// this effect.
			obj.name = "fxClock";
			userData.SetItemPointCount(userData.ItemPointCount() - gameConfig.ClockItemValue());
			// The round timer is paused for FxClockDuration seconds, and Update resumes it when
			// fxClockTimer runs out.
			ingameTimer.SetIsPlay(false);
			isFxClock = true;
			fxClockTimer = gameConfig.FxClockDuration();
			sound.PlaySfxClockIn();
			SetUILabelItemCount();
		}
	}
	
	
	public virtual void  BtnHint()
	{
		MonoBehaviour.print("///////// btnHint pressed");
		GameObject.Find("btnItemHint").GetComponent<fxBtns>().Touched();
		// A purchase needs enough points and no hint already open.
		if (userData.ItemPointCount() >= gameConfig.HintItemValue() && !isFxHint) {
			string hintFormat = null;
			userData.SetItemPointCount(userData.ItemPointCount() - gameConfig.HintItemValue());
			// For example, theme 0, stage 2 and btnIncorrectId 2 give "hint1_3_2_1", loaded from
			// the hint folder.
			hintFormat = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("hint", (gameData.PresentThemeId() + 1)), "_"), (gameData.PresentStageId() + 1)), "_"), btnIncorrectId), "_1");
			GameObject fxHint = ((GameObject)(Instantiate(fxHintPrefab, new Vector3(0, 0, 0), Quaternion.identity)));
			fxHint.name = "fxHint";
			// Clicking the hint closes it early through HideHint.
			fxHint.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityAction(this.HideHint));
			// hintSource is looked up by name only after the hint object has been instantiated.
			GameObject.Find("hintSource").GetComponent<UnityEngine.UI.Image>().sprite = ((Sprite)(Resources.Load(RuntimeServices.op_Addition("hint/", hintFormat), typeof(Sprite))));
			MonoBehaviour.print(RuntimeServices.op_Addition("///// : hint/", hintFormat));
			isFxHint = true;
			fxHintTimer = gameConfig.FxHintDuration();
			SetUILabelItemCount();
		}
	}
	
	
	/// <summary>
	/// Same as BtnHint but with no point check, no cost, no open-hint check and no label refresh.
	/// </summary>
	public virtual void  BtnHintDebug()
	{
		string hintFormat = null;
		hintFormat = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("hint", (gameData.PresentThemeId() + 1)), "_"), (gameData.PresentStageId() + 1)), "_"), btnIncorrectId), "_1");
		GameObject fxHint = ((GameObject)(Instantiate(fxHintPrefab, new Vector3(0, 0, 0), Quaternion.identity)));
		fxHint.name = "fxHint";
		fxHint.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityAction(this.HideHint));
		GameObject.Find("hintSource").GetComponent<UnityEngine.UI.Image>().sprite = ((Sprite)(Resources.Load(RuntimeServices.op_Addition("hint/", hintFormat), typeof(Sprite))));
		isFxHint = true;
		fxHintTimer = gameConfig.FxHintDuration();
	}
	
	
	public virtual void  HideHint()
	{
		StartCoroutine(GameObject.Find("fxHint").GetComponent<fxHint>().FxHintOut());
		// Clearing the flag stops Update from starting FxHintOut a second time.
		isFxHint = false;
	}
	
	
	public virtual void  GetBug()
	{
		MonoBehaviour.print("----------------------------");
		// Each bug adds BugValue to the experience. On reaching the max, the surplus carries over
		// and one point is granted. For example, exp 8, BugValue 3 and max 10 give 11, so exp
		// becomes 1 and the count goes up by one.
		int itemPointExpVariation = userData.ItemPointExp() + gameConfig.BugValue();
		if (itemPointExpVariation >= UnityBuiltins.parseInt(gameConfig.ItemPointExpMax())) {
			userData.SetItemPointExp((userData.ItemPointExp() + gameConfig.BugValue() - gameConfig.ItemPointExpMax()));
			// At most one point is granted per call, even if the surplus is still at or above the
			// max.
			userData.SetItemPointCount((userData.ItemPointCount() + 1));
			StartCoroutine(itemPointExpProgressBar.FxItemBarFull());
		}
		else userData.SetItemPointExp((userData.ItemPointExp() + gameConfig.BugValue()));
		// Both the bar and the point labels are refreshed on either branch.
		itemPointExpProgressBar.SetProgressBar();
		SetUILabelItemCount();
	}
	
	
	public virtual void  ShowAlert()
	{
		// The alert is parented under the object tagged "ingameBg" and copies its local scale and
		// local position.
		GameObject obj = ((GameObject)(Instantiate(alertPrefab, new Vector3(0, 0, 0), Quaternion.identity)));
		obj.GetComponent<RectTransform>().SetParent(GameObject.FindWithTag("ingameBg").GetComponent<RectTransform>());
		obj.GetComponent<RectTransform>().localScale = GameObject.FindWithTag("ingameBg").GetComponent<RectTransform>().localScale;
		obj.GetComponent<RectTransform>().localPosition = GameObject.FindWithTag("ingameBg").GetComponent<RectTransform>().localPosition;
	}
}
