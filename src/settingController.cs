/*
 * Drives the settings screen: language, music and sound-effect toggles, tutorial, credits, a
 * facebook link and restoring a remove-ads purchase. Start caches components from _var, _sound and
 * _googlePlayService, paints the toggles from saved userData, fades in a black screen and writes
 * localized labels through xmlReader. Each toggle pair shows btnOnSprite on the active side and
 * btnOffSprite on the other, and saves the choice to userData. To restore, BtnLoading either shows
 * a notice when the purchase is already recorded or sends LoadGame and opens a loading window.
 * LoadResult takes the outcome as a string, closes that window and reports it.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class settingController : MonoBehaviour
{
	private gameConfig gameConfig;
	private userData userData;
	private sound sound;
	private xmlReader xmlReader;
	/// <summary>
	/// Prefab used both for the fade-in here and as the transition passed to the scene-loading
	/// coroutines.
	/// </summary>
	public GameObject blackScreen;
	public Sprite btnOnSprite;
	public Sprite btnOffSprite;
	public GameObject tutorialPrefab;
	public GameObject windowNoticePrefab;
	private prefs prefs;
	public GameObject windowLoadingPrefab;
	/// <summary>
	/// Found by name in Start; BtnLoading sends it the LoadGame message.
	/// </summary>
	private GameObject googlePlay;
	
	public settingController()
	{
	}

	public virtual void Start ()
	{
		this.xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		this.gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
		this.userData = GameObject.Find("_var").GetComponent<userData>();
		this.prefs = GameObject.Find("_var").GetComponent<prefs>();
		this.sound = GameObject.Find("_sound").GetComponent<sound>();
		this.googlePlay = GameObject.Find("_googlePlayService");
		// InitBtn and SetUiLabel read userData and xmlReader, so the lookups above must run first.
		this.InitBtn();
		// The fade object is created from the blackScreen prefab, and this component runs its In
		// coroutine.
		GameObject blackScreenVar = UnityEngine.Object.Instantiate<GameObject>(this.blackScreen, new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.identity);
		this.StartCoroutine(blackScreenVar.GetComponent<blackScreen>().In());
		this.SetUiLabel();
		
		// The debug load button is removed only when gameConfig reports the live mode; in any
		// other mode it stays visible.
		if (this.gameConfig.AppMode() == "live") GameObject.Find("btnDebugLoad").SetActive(false);
	}

	/// <summary>
	/// Changes sprites only; the saved settings are read, not written. A language of english
	/// highlights the English button, and any other value highlights the Korean one. check is
	/// simply true, the value the BGM and SFX flags are compared against.
	/// </summary>
	public virtual void InitBtn ()
	{
		bool check;
		check = true;
		if (this.userData.Language() == "english")
		{
			GameObject.Find("btnEnglish").GetComponent<Image>().sprite = this.btnOnSprite;
			GameObject.Find("btnKorean").GetComponent<Image>().sprite = this.btnOffSprite;
		}
		else
		{
			GameObject.Find("btnKorean").GetComponent<Image>().sprite = this.btnOnSprite;
			GameObject.Find("btnEnglish").GetComponent<Image>().sprite = this.btnOffSprite;
		}
		if (this.userData.IsBGM() == check)
		{
			GameObject.Find("btnBGMOn").GetComponent<Image>().sprite = this.btnOnSprite;
			GameObject.Find("btnBGMOff").GetComponent<Image>().sprite = this.btnOffSprite;
		}
		else
		{
			GameObject.Find("btnBGMOff").GetComponent<Image>().sprite = this.btnOnSprite;
			GameObject.Find("btnBGMOn").GetComponent<Image>().sprite = this.btnOffSprite;
		}
		if (this.userData.IsSFX() == check)
		{
			GameObject.Find("btnSFXOn").GetComponent<Image>().sprite = this.btnOnSprite;
			GameObject.Find("btnSFXOff").GetComponent<Image>().sprite = this.btnOffSprite;
		}
		else
		{
			GameObject.Find("btnSFXOff").GetComponent<Image>().sprite = this.btnOnSprite;
			GameObject.Find("btnSFXOn").GetComponent<Image>().sprite = this.btnOffSprite;
		}
	}

	public virtual void BtnClose ()
	{
		// The fxBtns coroutine on btnClose performs the move to 02_lobby using the blackScreen
		// prefab.
		this.StartCoroutine(GameObject.Find("btnClose").GetComponent<fxBtns>().TouchToLoadLevel("02_lobby", this.blackScreen));
	}

	/// <summary>
	/// After saving the language, SetUiLabel re-runs so every label on the screen is rewritten.
	/// </summary>
	public virtual void BtnEnglish ()
	{
		GameObject.Find("btnEnglish").GetComponent<fxBtns>().Touched();
		this.userData.SetLanguage("english");
		GameObject.Find("btnEnglish").GetComponent<Image>().sprite = this.btnOnSprite;
		GameObject.Find("btnKorean").GetComponent<Image>().sprite = this.btnOffSprite;
		this.SetUiLabel();
	}

	public virtual void BtnKorean ()
	{
		GameObject.Find("btnKorean").GetComponent<fxBtns>().Touched();
		this.userData.SetLanguage("korean");
		GameObject.Find("btnKorean").GetComponent<Image>().sprite = this.btnOnSprite;
		GameObject.Find("btnEnglish").GetComponent<Image>().sprite = this.btnOffSprite;
		this.SetUiLabel();
	}

	/// <summary>
	/// Turning music on starts the lobby track immediately, and turning it off stops it. The
	/// sound-effect toggles below only save the flag and swap sprites.
	/// </summary>
	public virtual void BtnBGMOn ()
	{
		GameObject.Find("btnBGMOn").GetComponent<fxBtns>().Touched();
		this.userData.SetIsBGM(true);
		GameObject.Find("btnBGMOn").GetComponent<Image>().sprite = this.btnOnSprite;
		GameObject.Find("btnBGMOff").GetComponent<Image>().sprite = this.btnOffSprite;
		this.sound.PlayBgm("lobby");
	}

	public virtual void BtnBGMOff ()
	{
		GameObject.Find("btnBGMOff").GetComponent<fxBtns>().Touched();
		this.userData.SetIsBGM(false);
		GameObject.Find("btnBGMOff").GetComponent<Image>().sprite = this.btnOnSprite;
		GameObject.Find("btnBGMOn").GetComponent<Image>().sprite = this.btnOffSprite;
		this.sound.StopBgm();
	}

	public virtual void BtnSFXOn ()
	{
		GameObject.Find("btnSFXOn").GetComponent<fxBtns>().Touched();
		this.userData.SetIsSFX(true);
		GameObject.Find("btnSFXOn").GetComponent<Image>().sprite = this.btnOnSprite;
		GameObject.Find("btnSFXOff").GetComponent<Image>().sprite = this.btnOffSprite;
	}

	public virtual void BtnSFXOff ()
	{
		GameObject.Find("btnSFXOff").GetComponent<fxBtns>().Touched();
		this.userData.SetIsSFX(false);
		GameObject.Find("btnSFXOff").GetComponent<Image>().sprite = this.btnOnSprite;
		GameObject.Find("btnSFXOn").GetComponent<Image>().sprite = this.btnOffSprite;
	}

	public virtual void BtnFacebook ()
	{
		// Opens whatever URL gameConfig returns for the key facebook.
		Application.OpenURL(this.gameConfig.Url("facebook"));
	}

	/// <summary>
	/// Writes every label from its xmlReader key. The load button reads loaded or loading depending
	/// on whether the remove-ads purchase is recorded, the same test BtnLoading branches on.
	/// </summary>
	public virtual void SetUiLabel ()
	{
		bool loadOn;
		loadOn = true;
		GameObject.Find("uiLabelTitle").GetComponent<Text>().text = this.xmlReader.StringValue("setting");
		GameObject.Find("uiLabelPanelLanguage").GetComponent<Text>().text = this.xmlReader.StringValue("language");
		GameObject.Find("uiLabelPanelBGM").GetComponent<Text>().text = this.xmlReader.StringValue("backgroundMusic");
		GameObject.Find("uiLabelPanelSFX").GetComponent<Text>().text = this.xmlReader.StringValue("soundEffect");
		GameObject.Find("btnLabelBGMOn").GetComponent<Text>().text = this.xmlReader.StringValue("on");
		GameObject.Find("btnLabelBGMOff").GetComponent<Text>().text = this.xmlReader.StringValue("off");
		GameObject.Find("btnLabelSFXOn").GetComponent<Text>().text = this.xmlReader.StringValue("on");
		GameObject.Find("btnLabelSFXOff").GetComponent<Text>().text = this.xmlReader.StringValue("off");
		GameObject.Find("uiLabelComment").GetComponent<Text>().text = this.xmlReader.StringValue("settingComment");
		GameObject.Find("uiLabelPanelTutorial").GetComponent<Text>().text = this.xmlReader.StringValue("tutorial");
		GameObject.Find("btnLabelTutorial").GetComponent<Text>().text = this.xmlReader.StringValue("show");
		GameObject.Find("btnLabelFacebook").GetComponent<Text>().text = this.xmlReader.StringValue("visitStore");
		GameObject.Find("uiLabelFacebook").GetComponent<Text>().text = this.xmlReader.StringValue("facebook");
		GameObject.Find("uiLabelLoadDataTitle").GetComponent<Text>().text = this.xmlReader.StringValue("purchasedHistory");
		GameObject.Find("uiLabelCreditTitle").GetComponent<Text>().text = this.xmlReader.StringValue("credit");
		GameObject.Find("btnLabelCredit").GetComponent<Text>().text = this.xmlReader.StringValue("show");
		if (this.userData.IsPurchasedRemoveAd() == loadOn)
		{
			GameObject.Find("btnLabelLoadData").GetComponent<Text>().text = this.xmlReader.StringValue("loaded");
		}
		else 
		{
			GameObject.Find("btnLabelLoadData").GetComponent<Text>().text = this.xmlReader.StringValue("loading");
		}
	}

	public virtual void ShowTutorial ()
	{
		// The tutorial prefab is handed to the fxBtns coroutine on btnShowTutorial, which opens
		// it.
		this.StartCoroutine(GameObject.Find("btnShowTutorial").GetComponent<fxBtns>().TouchToOpenTutorial(this.tutorialPrefab));
	}

	public virtual void BtnCredit ()
	{
		// Same pattern as BtnClose, loading 06_credit instead.
		this.StartCoroutine(GameObject.Find("btnShowCredit").GetComponent<fxBtns>().TouchToLoadLevel("06_credit", this.blackScreen));
	}

	/// <summary>
	/// With the purchase already recorded, a notice window shows a fixed message and no restore is
	/// attempted. Otherwise LoadGame is sent, and a loading window is parented to Canvas, centred,
	/// scaled to 1 and named windowLoading. LoadResult finds and destroys the window by that name.
	/// </summary>
	public virtual void BtnLoading ()
	{
		bool loadOn;
		loadOn = true;
		GameObject windowNoticeVar;
		if (this.userData.IsPurchasedRemoveAd() == loadOn)
		{
			windowNoticeVar = null;
			windowNoticeVar = UnityEngine.Object.Instantiate<GameObject>(this.windowNoticePrefab, new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.identity);
			windowNoticeVar.transform.localScale = new Vector3(((float)1), ((float)1), ((float)1));
			windowNoticeVar.name = "windowNotice";
			Text uiLabelNoticeVar;
			uiLabelNoticeVar = null;
			// The label is found by name across the scene, after the notice has been instantiated.
			uiLabelNoticeVar = GameObject.Find("uiLabelNotice").GetComponent<Text>();
			uiLabelNoticeVar.text = "결제 내역을 복구할 필요가 없습니다";
		}
		else 
		{
			googlePlay.SendMessage("LoadGame");
			
			GameObject windowLoadingVar = null;
			windowLoadingVar = UnityEngine.Object.Instantiate<GameObject>(this.windowLoadingPrefab, new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.identity);
			((Transform)windowLoadingVar.GetComponent<RectTransform>()).SetParent(((Transform)GameObject.Find("Canvas").GetComponent<RectTransform>()));
			// After SetParent the window is moved to the canvas origin one axis at a time, each
			// through a copy, because localPosition is a struct property.
			Vector3 windowLoadingPosition = ((Transform)windowLoadingVar.GetComponent<RectTransform>()).localPosition;
			windowLoadingPosition.x = 0;
			((Transform)windowLoadingVar.GetComponent<RectTransform>()).localPosition = windowLoadingPosition;
			windowLoadingPosition = ((Transform)windowLoadingVar.GetComponent<RectTransform>()).localPosition;
			windowLoadingPosition.y = 0;
			((Transform)windowLoadingVar.GetComponent<RectTransform>()).localPosition = windowLoadingPosition;
			windowLoadingPosition = ((Transform)windowLoadingVar.GetComponent<RectTransform>()).localPosition;
			windowLoadingPosition.z = 0;
			((Transform)windowLoadingVar.GetComponent<RectTransform>()).localPosition = windowLoadingPosition;
			windowLoadingVar.transform.localScale = new Vector3(((float)1), ((float)1), ((float)1));
			windowLoadingVar.name = "windowLoading";
		}
	}

	/// <summary>
	/// Removes the loading window through its SelfDestroy, then always opens a notice centred on
	/// Canvas. With true, the success text and loaded label appear only if userData now records the
	/// purchase. With false, the failure text is shown. Any other string leaves the notice's prefab
	/// text unchanged.
	/// </summary>
	public virtual void LoadResult (string stringValue)
	{
		// Progress is reported by sending Print to the CanvasDebug object.
		GameObject.Find("CanvasDebug").SendMessage("Print", ">> LoadResult() called");
		loading loadingScriptVar;
		loadingScriptVar = null;
		loadingScriptVar = GameObject.Find("windowLoading").GetComponent<loading>();
		loadingScriptVar.SelfDestroy();
		GameObject windowNoticeVar;
		windowNoticeVar = null;
		windowNoticeVar = UnityEngine.Object.Instantiate<GameObject>(this.windowNoticePrefab, new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.identity);
		((Transform)windowNoticeVar.GetComponent<RectTransform>()).SetParent(((Transform)GameObject.Find("Canvas").GetComponent<RectTransform>()));
		Vector3 windowNoticePosition = ((Transform)windowNoticeVar.GetComponent<RectTransform>()).localPosition;
		windowNoticePosition.x = 0;
		((Transform)windowNoticeVar.GetComponent<RectTransform>()).localPosition = windowNoticePosition;
		windowNoticePosition = ((Transform)windowNoticeVar.GetComponent<RectTransform>()).localPosition;
		windowNoticePosition.y = 0;
		((Transform)windowNoticeVar.GetComponent<RectTransform>()).localPosition = windowNoticePosition;
		windowNoticePosition = ((Transform)windowNoticeVar.GetComponent<RectTransform>()).localPosition;
		windowNoticePosition.z = 0;
		((Transform)windowNoticeVar.GetComponent<RectTransform>()).localPosition = windowNoticePosition;
		windowNoticeVar.transform.localScale = new Vector3(((float)1), ((float)1), ((float)1));
		windowNoticeVar.name = "windowNotice";
		Text uiLabelNoticeVar;
		uiLabelNoticeVar = null;
		uiLabelNoticeVar = GameObject.Find("uiLabelNotice").GetComponent<Text>();
		bool loadOn;
		loadOn = true;
		if (stringValue == "true")
		{
			if (this.userData.IsPurchasedRemoveAd() == loadOn)
			{
				GameObject.Find("CanvasDebug").SendMessage("Print", ((">> Load Result IsPurchasedRemoveAd : ")+(((object)this.userData.IsPurchasedRemoveAd()))));
				uiLabelNoticeVar.text = this.xmlReader.StringValue("loadSuccess");
				GameObject.Find("btnLabelLoadData").GetComponent<Text>().text = this.xmlReader.StringValue("loaded");
			}
		}
		else 
		{
			if (stringValue == "false")
			{
				uiLabelNoticeVar.text = this.xmlReader.StringValue("loadFail");
			}
		}
	}

	/// <summary>
	/// Sends HideBanner to the _ads object when the remove-ads purchase is recorded, and otherwise
	/// does nothing.
	/// </summary>
	public virtual void CheckGameData ()
	{
		bool loadOn;
		loadOn = true;
		if (this.userData.IsPurchasedRemoveAd() == loadOn)
		{
			GameObject.Find("_ads").SendMessage("HideBanner");
		}
	}

	/// <summary>
	/// Sends SetSaveData to _var; Start hides this button in live mode.
	/// </summary>
	public virtual void DebugLoad ()
	{
		GameObject.Find("_var").SendMessage("SetSaveData");
	}

	public virtual void Main ()
	{
	}
}
