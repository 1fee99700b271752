// 03_ingame, its boards ("contentPrefab/N" resources) and its effect prefabs.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
	/// <summary>
	/// Built once by RegisterIngame and handed to each new ingameController by Ingame. Being
	/// static, they survive scene loads. As prefab objects they are never added to the live object
	/// list that LoadLevel clears.
	/// </summary>
	static GameObject fxHintPrefab, fxClockPrefab, fxClearPrefab, fxClearPrefab2, fxFailPrefab, bugPrefab, alertPrefab;

	static void RegisterIngame()
	{
		// Board type N, from 1 to 3, gets boardSizes[N - 1] icons and is stored under the key
		// "contentPrefab/N". So type 2 holds six icons.
		int[] boardSizes = { 4, 6, 9 };
		for (int type = 1; type <= boardSizes.Length; type++)
		{
			// Declared inside the loop, so each board's lambda reads its own size.
			int size = boardSizes[type - 1];
			Engine.Prefabs["contentPrefab/" + type] = Prefab("board" + type, o =>
			{
				for (int i = 1; i <= size; i++)
				{
					GameObject icon = Picture("btnIcon" + i, o, "btnIcon").gameObject;
					// Icons fill a three-column grid with 200 between them, rows going down from y
					// = 300. Icon 5 gives column (5 - 1) % 3 = 1 and row (5 - 1) / 3 = 1, so it
					// lands at (0, 100). Icon 9 lands at (200, -100).
					icon.transform.localPosition = new Vector3(-200 + 200 * ((i - 1) % 3), 300 - 200 * ((i - 1) / 3), 0);
					Script<btnIcon>(icon);
				}
			});
		}
		fxHintPrefab = Prefab("fxHint", o =>
		{
			Script<fxHint>(o);
			o.AddComponent<Animator>();
			o.AddComponent<Button>();
			Picture("hintSource", o);
		});
		fxClockPrefab = Prefab("fxClock", o =>
		{
			o.AddComponent<Animator>();
			Script<fxClock>(o).uiLabelFxClockTimer = Label("uiLabelFxClockTimer", o);
		});
		fxClearPrefab = Prefab("fxClear", o =>
		{
			Script<fxClear>(o);
			o.AddComponent<Animator>();
			Picture("clearTxt1", o);
			Picture("clearTxt2", o);
		});
		// The field is fxClearPrefab2, but the object is named "fxSuccess", so its copies are
		// named "fxSuccess(Clone)".
		fxClearPrefab2 = Prefab("fxSuccess", o => o.AddComponent<Animator>());
		fxFailPrefab = Prefab("fxFail", o =>
		{
			Script<fxFail>(o);
			Label("txt_timeOver", o);
			Label("txt_comment", o);
			Picture("txt", o);
		});
		// Kept in locals only, so the bug prefab's fields are the sole way to reach them. They lie
		// outside the bug's hierarchy, so a copied bug still points at these prefab objects.
		GameObject paintPrefab = Prefab("paint", o =>
		{
			o.tag = "paint";
			Script<paint>(o);
			o.AddComponent<Image>();
		});
		GameObject fxPointPrefab = Prefab("fxPoint", o => Script<fxPointParticle>(o));
		bugPrefab = Prefab("bug", o =>
		{
			o.tag = "bug";
			bug bug = Script<bug>(o);
			bug.paintPrefab = paintPrefab;
			bug.fxPointPrefab = fxPointPrefab;
			o.AddComponent<Image>();
			o.AddComponent<Animator>();
			o.AddComponent<Rigidbody>();
			// Wire calls BtnBug directly if bug has it as a public instance method. Otherwise it
			// sends BtnBug as a message to the bug's object.
			Wire(o.AddComponent<Button>(), bug, "BtnBug");
		});
		alertPrefab = Prefab("bgAlert", o =>
		{
			Script<bgAlertSelfDestroyer>(o);
			o.AddComponent<Image>();
		});
		// Only the builder is registered; Ingame runs anew on every load of 03_ingame and reuses
		// the prefabs made above.
		Engine.Scenes["03_ingame"] = Ingame;
	}

	static void Ingame()
	{
		GameObject canvas = RootCanvas();
		GameObject main = Obj("_mainController");
		// The four scripts share one object. LoadLevel awakes them only after this builder
		// returns, so the fields set below are in place before any Awake runs.
		ingameController game = Script<ingameController>(main);
		ingameTimer timer = Script<ingameTimer>(main);
		Script<ingameFxClear>(main);
		itemPointExpProgressBar bar = Script<itemPointExpProgressBar>(main);
		game.fxHintPrefab = fxHintPrefab;
		game.fxClockPrefab = fxClockPrefab;
		game.fxClearPrefab = fxClearPrefab;
		game.fxClearPrefab2 = fxClearPrefab2;
		game.fxFailPrefab = fxFailPrefab;
		game.bugPrefab = bugPrefab;
		game.alertPrefab = alertPrefab;
		Picture("bg", canvas, "ingameBg");
		Obj("contentLayer", canvas, "contentLayer");
		Obj("rearFxLayer", canvas);
		Obj("bugLayer", canvas);
		Obj("frontFxLayer", canvas);
		GameObject timeBar = Obj("timeBar", canvas);
		timeBar.AddComponent<Animator>();
		Label("txtTime", timeBar);
		timer.timerGage = Picture("timerGage", timeBar).gameObject;
		game.itemBar = Obj("itemBar", canvas);
		game.itemBar.AddComponent<Animator>();
		// Makes btnItemClock wired to BtnClock and btnItemHint wired to BtnHint, both with button
		// effects.
		foreach (string item in new[] { "Clock", "Hint" })
			Btn("btnItem" + item, game.itemBar, game, "Btn" + item, fx: true);
		Label("txtItemPoint", canvas, "txtItemPoint");
		game.uiLabelItemPointCount = Label("uiLabelItemPointCount", canvas, "uiLabelItemPointCount");
		// Gauge also sets bar.gageBar; maskBar goes under the same gauge object, after gageBar.
		GameObject gauge = Gauge(canvas, bar);
		Picture("maskBar", gauge);
		Label("uiLabelThemeNameAlways", canvas);
		Label("uiLabelStageNumAlways", canvas);
		Label("uiLabelNoticeAlways", canvas);
		game.uiLabelThemeName = Label("uiLabelThemeName", canvas);
		game.uiLabelStageNum = Label("uiLabelStageNum", canvas);
		game.uiLabelNotice = Label("uiLabelNotice", canvas);
	}
}
