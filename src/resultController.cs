/*
 * Drives the result screen shown after a stage ends. Start gathers the shared objects, then in a
 * fixed order awards achievements, sets the clear or fail background, adds item-point experience,
 * updates records and picks the next scene, styles the next and retry buttons, and fills the
 * labels. It then may show an interstitial ad or a review window and fades in a black screen.
 * SetRecordArray runs before SetUILabel, which shows the record it writes, and leaves the scene
 * name that BtnNextStage later loads. The remaining Btn methods handle the screen's buttons.
 */
using UnityEngine;
using Boo.Lang;
using UnityEngine.UI;

[System.Serializable]
public class resultController : MonoBehaviour
{
	private xmlReader xmlReader;
	private GameObject googlePlayService;
	private GameObject ads;
	private sound sound;
	private gameConfig gameConfig;
	private userData userData;
	private ingameController ingameController;
	private itemPointExpProgressBar itemPointExpProgressBar;
	private gameData gameData;
	private achievementManager achievementManager;

	public Text uiLabelTotalScore;
	public Text uiLabelRecord;
	public Text uiLabelStageNum;
	public Text uiLabelResult;
	public Text uiLabelThemeName;
	public Sprite btnStartAbleSprite;
	public Sprite btnStartDisableSprite;
	public GameObject blackScreen;
	public Sprite bgSpriteClear;
	public Sprite bgSpriteFail;
	public Sprite btnSpriteRetry;
	public Sprite btnSpriteRetryGreen;
	public GameObject badgeGalleryNew;
	public GameObject windowReviewPrefab;
	public GameObject windowRecommandPrefab;

	/// <summary>
	/// Scene that BtnNextStage loads for a normal advance, assigned only in SetRecordArray; it
	/// stays null when no branch there sets it.
	/// </summary>
	private string loadLevelName;
	public GameObject resultImageFail;
	public GameObject resultImageSuccess;
	public Sprite maskFail;
	public Sprite maskSuccess;
	public Sprite btnSpritePay;
	public Sprite btnSprite47;
	/// <summary>
	/// Set by SetBtnStart; BtnNextStage does nothing while it is false.
	/// </summary>
	private bool isBtnNext = false;

	public virtual void Start()
	{
		bool flag = (true);
		xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		googlePlayService = GameObject.Find("_googlePlayService") as GameObject;
		sound = GameObject.Find("_sound").GetComponent<sound>();
		ads = GameObject.Find("_ads");
		gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
		ingameController = gameObject.GetComponent<ingameController>();
		gameData = GameObject.Find("_var").GetComponent<gameData>();
		userData = GameObject.Find("_var").GetComponent<userData>();
		itemPointExpProgressBar = GameObject.Find("_resultController").GetComponent<itemPointExpProgressBar>();
		achievementManager = GameObject.Find("_var").GetComponent<achievementManager>();

		Debug.Log("//////////////////////////////////////////////\n");
		Debug.Log("///// RESULT /////////////////////////////////\n");
		Debug.Log("//////////////////////////////////////////////\n");

		isBtnNext = false;
		CheckAchievement();
		SetBg();
		SetItemPointExpBonus();
		SetRecordArray();
		SetBtnStart();
		SetUIGalleryBadge();
		SetUILabel();
		SetUILabelLanguage();

		// Returning from the gallery, which records "04_result" as the previous scene, keeps the
		// current music instead of restarting the result track.
		if(gameData.PreviousScene() != "04_result")
		{
			sound.PlayBgm("result");
		}

		UploadTotalScore();

		// The action counter paces ads and review prompts: once it reaches a threshold drawn from
		// 7 to 9 on each check, something is shown and the counter drops to 2, so the next prompt
		// needs at least five more results.
		userData.IncreaseAppActionCount();
		Debug.Log(">>> appActionCount : " + userData.AppActionCount());

		// Without the ad removal, a user who has reviewed gets an interstitial; one who has not
		// gets the review window with a 70 percent chance and an interstitial otherwise.
		if(!userData.IsPurchasedRemoveAd())
		{
			if(userData.IsReviewed() == flag)
			{
				if(userData.AppActionCount() >= Random.Range(7, 10))
				{
					ads.SendMessage("ShowInterstitial");
					userData.SetAppActionCount(2);
				}    
			}
			else if(!userData.IsReviewed() && userData.AppActionCount() >= Random.Range(7, 10))
			{
				if(Random.value <= 0.7f)
				{
					OpenWindowReview();
					userData.SetAppActionCount(2);
				}
				else
				{
					ads.SendMessage("ShowInterstitial");
					userData.SetAppActionCount(2);
				}
			}
		}
		else if(userData.IsPurchasedRemoveAd() == flag)
		{
			// With the ad removal, only the review prompt remains, and only for users who have not
			// reviewed.
			if(!userData.IsReviewed() && userData.AppActionCount() >= Random.Range(7, 10))
			{
				OpenWindowReview();
				userData.SetAppActionCount(2);
			}
		}
		// Fades the screen in once all setup is done.
		var screen = Instantiate(blackScreen, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		StartCoroutine(screen.GetComponent<blackScreen>().In());
	}

	public virtual void OpenWindowReview()
	{
		// Matches the new window's scale to the Canvas instead of parenting it.
		var instance = Instantiate(windowReviewPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		instance.GetComponent<RectTransform>().localScale = GameObject.Find("Canvas").GetComponent<RectTransform>().localScale;
		instance.name = "windowReview";
	}

	public virtual void CheckAchievement()
	{
		// Achievements come only from a clear: 21 for a left time of 55 or more, 22 for 5 or less,
		// and 0 for the first stage of the first theme.
		if(gameData.IsClear())
		{
			if(gameData.LeftTime() >= 55)
			{
				achievementManager.SolveAchievement(21);
			}
			else if(gameData.LeftTime() <= 5)
			{
				achievementManager.SolveAchievement(22);
			}

			if(gameData.PresentThemeId() == 0 && gameData.PresentStageId() == 0)
			{
				achievementManager.SolveAchievement(0);
			}
		}
	}

	public virtual void UploadTotalScore()
	{
		// Posts the overall total score, not this stage's score.
		googlePlayService.SendMessage("PostScore", userData.TotalScore());
	}

	public virtual void SetUIGalleryBadge()
	{
		if(userData.IsNewGallery())
		{
			badgeGalleryNew.SetActive(true);
		}
		else
		{
			badgeGalleryNew.SetActive(false);
		}
	}

	public virtual void SetBg()
	{
		bool flag = (true);
		bool x = gameData.IsClear();
		if(x == flag)
		{
			GameObject.Find("bg").GetComponent<Image>().sprite = bgSpriteClear;
			GameObject.Find("maskBar").GetComponent<Image>().sprite = maskSuccess;
			resultImageSuccess.SetActive(true);
			resultImageFail.SetActive(false);
		}
		else if(!x)
		{
			GameObject.Find("bg").GetComponent<Image>().sprite = bgSpriteFail;
			GameObject.Find("maskBar").GetComponent<Image>().sprite = maskFail;
			resultImageSuccess.SetActive(false);
			resultImageFail.SetActive(true);
		}
	}

	public virtual void SetRecordArray()
	{
		bool flag = (true);
		bool x = gameData.IsClear();
		if(x == flag)
		{
			Debug.Log("-------------------");
			// The unlock path runs only when the cleared stage equals the opened-stage value for
			// this theme; replaying an earlier stage just sets the next scene to "03_ingame".
			if(gameData.PresentStageId() == userData.OpenedStageId(gameData.PresentThemeId()))
			{
				Debug.Log("-------------------");
				if(gameData.IsNextStage())
				{
					Debug.Log("-----------------");
					// Writes a 0 record for the following stage before moving on to it.
					userData.SetRecord(gameData.PresentThemeId(), gameData.PresentStageId() + 1, 0);
					loadLevelName = "03_ingame";
				}
				else
				{
					// Read before the score is written at the end of this branch, so it sees the
					// stored value: 0 leads to the gallery flag, achievement theme id plus 1 and
					// "08_resultGallery", anything else to the lobby.
					if(userData.Record(gameData.PresentThemeId(), gameData.PresentStageId()) == 0)
					{
						Debug.Log("-----------------");
						userData.SetIsNewGallery(true);
						achievementManager.SolveAchievement(gameData.PresentThemeId() + 1);
						loadLevelName = "08_resultGallery";
					}
					else
					{
						Debug.Log("-----------------");
						loadLevelName = "02_lobby";
					}
					// After a theme's last stage, either the next theme's first stage gets a 0
					// record, or, with no next theme, the all-clear flag is set and "09_allClear"
					// replaces the scene chosen just above.
					if(gameData.IsNextTheme())
					{
						Debug.Log("-------------------");
						userData.SetRecord(gameData.PresentThemeId() + 1, 0, 0);
					}
					else
					{
						Debug.Log("-------------------");
						userData.SetIsAllClear(true);
						loadLevelName = "09_allClear";
					}
				}
			}
			else
			{
				loadLevelName = "03_ingame";
				Debug.Log("-----------------");
			}
			// The score is written for every clear, after the checks above have read the earlier
			// record.
			userData.SetRecord(gameData.PresentThemeId(), gameData.PresentStageId(), gameData.Score());
		}
		else if(!x)
		{
			Debug.Log("/// clear fail");
			// A fail sets a scene only when a next stage exists; otherwise loadLevelName keeps its
			// value.
			if(gameData.IsNextStage() == flag)
			{
				loadLevelName = "03_ingame"; 
			}
		}
	}

	public virtual void SetItemPointExpBonus()
	{
		int i;
		i = 0;
		Debug.Log(">>>>>>>>>>>>> bonusExp : " + i);

		if(gameData.IsClear())
		{
			// The bonus is a base value plus 200 times the left time over the timer maximum.
			i = (int) (gameConfig.ItemPointExpValue() + gameData.LeftTime() / gameConfig.TimerMax() * 200);

			// Reaching the maximum turns into one item point and carries the rest: with 90 stored,
			// a bonus of 30 and a maximum of 100, the count rises by 1 and 20 is stored. Only one
			// point is added per call, however large the rest.
			if(userData.ItemPointExp() + i < gameConfig.ItemPointExpMax())
			{
				userData.SetItemPointExp(userData.ItemPointExp() + i);
			}
			else
			{
				int x = i + userData.ItemPointExp() - gameConfig.ItemPointExpMax();
				userData.SetItemPointCount(userData.ItemPointCount() + 1);
				userData.SetItemPointExp(x);
			}
		}
		else
		{
			i = 0;
			userData.SetItemPointExp(userData.ItemPointExp() + i);
		}

		// Refreshes the bar once the new experience is stored.
		itemPointExpProgressBar.SetProgressBar();
	}

	public virtual void SetUILabelLanguage()
	{
		GameObject.Find("txtRecord").GetComponent<Text>().text = xmlReader.StringValue("record");
		GameObject.Find("txtTotalScore").GetComponent<Text>().text = xmlReader.StringValue("totalScore");
		GameObject.Find("txtItemPoint").GetComponent<Text>().text = xmlReader.StringValue("point");
	}

	public virtual void SetUILabel()
	{
		bool flag = (true);

		// Also called from GetADReward, so every value here is read again from userData.
		GameObject.FindWithTag("uiLabelItemPointCount").GetComponent<Text>().text = string.Empty + userData.ItemPointCount();

		if(gameConfig.VerType() == "free")
		{
			GameObject.Find("btnPay").GetComponent<Image>().sprite = btnSprite47;
		}
		else if(gameConfig.VerType() == "pay")
		{
            GameObject.Find("btnPay").GetComponent<Image>().sprite = btnSprite47;
		}

        // Red text when no item points remain, gray otherwise.
        if(userData.ItemPointCount() <= 0)
		{
			GameObject.FindWithTag("txtItemPoint").GetComponent<Text>().color = new Vector4(1, 0, 0, 1);
			GameObject.FindWithTag("uiLabelItemPointCount").GetComponent<Text>().color = new Vector4(1, 0, 0, 1);
		}
		else
		{
			GameObject.FindWithTag("txtItemPoint").GetComponent<Text>().color = new Vector4(0.3f, 0.3f, 0.3f, 1);
			GameObject.FindWithTag("uiLabelItemPointCount").GetComponent<Text>().color = new Vector4(0.3f, 0.3f, 0.3f, 1);
		}

		uiLabelThemeName.text = gameData.ThemeName(gameData.PresentThemeId());

		uiLabelTotalScore.text = string.Empty + userData.TotalScore();
		uiLabelRecord.text = string.Empty + userData.Record(gameData.PresentThemeId(), gameData.PresentStageId());
		
		if(userData.Language() == "korean")
		{
			// Stage ids are zero-based, so id 0 is shown as stage 1; a language of "korean" picks
			// the Korean labels and any other value English.
			uiLabelStageNum.text = "스테이지 " + (gameData.PresentStageId() + 1).ToString();
		}
		else
		{
			uiLabelStageNum.text = "STAGE " + (gameData.PresentStageId() + 1).ToString();
		}

		bool x = gameData.IsClear();
		if(x == flag)
		{
			if(userData.Language() == "korean")
			{
				uiLabelResult.text = "클리어 성공";
			}
			else
			{
				uiLabelResult.text = "SUCCESS";
			}
		}
		else if(!x)
		{
			if(userData.Language() == "korean")
			{
				uiLabelResult.text = "클리어 실패";
			}
			else
			{
				uiLabelResult.text = "FAIL";
			}
		}
	}

	public virtual void SetBtnStart()
	{
		bool flag = (true);
		
		Debug.Log("<color=green>+++++++++++++++ " + userData.OpenedThemeId() + "</color>");

		// Three cases: no next stage or theme, a next stage in this theme, or a theme's last stage
		// with another theme after it. A clear enables the next button in each case; after a fail
		// it is enabled only when stored progress shows the way onward is already open.
		if(!gameData.IsNextStage() && !gameData.IsNextTheme())
		{
			if(gameData.IsClear() == flag)
			{
				GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartAbleSprite;
				GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetryGreen;
				isBtnNext = true;
			}
			else
			{
				// On the final stage, a stored record of 1 or more enables it.
				if(userData.Record(gameData.PresentThemeId(), gameData.PresentStageId()) >= 1)
				{
					GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartAbleSprite;
					GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetryGreen;
					isBtnNext = true;
				}
				else
				{
					GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartDisableSprite;
					GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetry;
					isBtnNext = false;
				}
			}
		}
		else if(gameData.IsNextStage() == flag)
		{
			if(gameData.IsClear() == flag)
			{
				GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartAbleSprite;
				GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetryGreen;
				isBtnNext = true;
			}
			else
			{
				// Enabled when this stage is below the opened-stage value: with 3 opened and stage
				// 2 played, 2 <= 2 holds.
				if(gameData.PresentStageId() <= userData.OpenedStageId(gameData.PresentThemeId()) - 1)
				{
					GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartAbleSprite;
					GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetryGreen;
					isBtnNext = true;
				}
				else
				{
					GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartDisableSprite;
					GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetry;
					isBtnNext = false;
				}
			}
		}
		else if(!gameData.IsNextStage())
		{
			if(gameData.IsClear() == flag)
			{
				Debug.Log("================================");
				GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartAbleSprite;
				GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetryGreen;
				isBtnNext = true;
			}
			else
			{
				// Enabled when this theme id is below the opened theme id.
				if(gameData.PresentThemeId() <= userData.OpenedThemeId() - 1)
				{
					Debug.Log("================================");
					GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartAbleSprite;
					GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetryGreen;
					isBtnNext = true;
				}
				else
				{
					Debug.Log("================================");
					GameObject.Find("btnStart").GetComponent<Image>().sprite = btnStartDisableSprite;
					GameObject.Find("btnRetry").GetComponent<Image>().sprite = btnSpriteRetry;
					isBtnNext = false;
				}
			}
		}
	}

	public virtual void BtnNextStage()
	{
		bool flag = (true);

		sound.PlaySfxBtnClick();

		// The isBtnNext gate and the checks below mirror SetBtnStart's choice, so a button styled
		// as disabled does nothing.
		if(isBtnNext)
		{
			if(!gameData.IsNextStage() && !gameData.IsNextTheme())
			{
				if(gameData.IsClear() == flag)
				{
					Application.LoadLevel("09_allClear");
				}
				else
				{
					if(userData.Record(gameData.PresentThemeId(), gameData.PresentStageId()) >= 1)
					{
						Application.LoadLevel("09_allClear");
					}
				}
			}
			else if(gameData.IsNextStage())
			{
				if(gameData.IsClear() == flag)
				{
					// SetRecordArray leaves loadLevelName as "03_ingame" on both the clear and the
					// fail path of this branch.
					gameData.SetPresentStageId(gameData.PresentStageId() + 1);
					Application.LoadLevel(loadLevelName);
				}
				else
				{
					if(gameData.PresentStageId() <= userData.OpenedStageId(gameData.PresentThemeId()) - 1)
					{
						gameData.SetPresentStageId(gameData.PresentStageId() + 1);
						Application.LoadLevel(loadLevelName);
					}
				}
			}
			else if(!gameData.IsNextStage())
			{
				if(gameData.IsClear() == flag)
				{
					if(gameData.IsNextTheme() == flag)
					{
						// Moves to the first stage of the next theme; loadLevelName here is the
						// gallery or lobby scene picked by SetRecordArray, or "03_ingame" when the
						// cleared stage was below the opened-stage value.
						gameData.SetPresentThemeId(gameData.PresentThemeId() + 1);
						gameData.SetPresentStageId(0);
						Application.LoadLevel(loadLevelName);
					}
					else if(!gameData.IsNextTheme())
					{
						Application.LoadLevel("09_allClear");
					}
				}
				else
				{
					// After a fail, an already opened next theme still advances the ids but goes
					// to the lobby.
					if(gameData.PresentThemeId() <= userData.OpenedThemeId() - 1)
					{
						gameData.SetPresentThemeId(gameData.PresentThemeId() + 1);
						gameData.SetPresentStageId(0);
						Application.LoadLevel("02_lobby");
					}
				}
			}
		}
	}

	public virtual void BtnLobby()
	{
		// Switches the music before the transition starts.
		sound.PlayBgm("lobby");
		StartCoroutine
		(
			GameObject.Find("btnLobby").GetComponent<fxBtns>().TouchToLoadLevel
			(
				"02_lobby"
				,blackScreen
			)
		)
		;
	}

	public virtual void BtnRetry()
	{
		StartCoroutine
		(
			GameObject.Find("btnRetry").GetComponent<fxBtns>().TouchToLoadLevel
			(
				"03_ingame"
				,blackScreen
			)
		)
		;
	}

	public virtual void BtnSetting()
	{
		sound.PlaySfxBtnClick();
		Application.LoadLevel("05_setting");
	}

	public virtual void BtnPay()
	{
        var instance = Instantiate(windowRecommandPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        // Parents the window under the Canvas, then resets its scale to 1 and centers it on the
        // Canvas.
        instance.GetComponent<RectTransform>().SetParent(GameObject.Find("Canvas").GetComponent<RectTransform>());
        instance.transform.localScale = new Vector3(1, 1, 1);
        instance.transform.position = GameObject.Find("Canvas").transform.position;
    }

	public virtual void BtnGallery()
	{
		// Clears the gallery badge flag before leaving.
		userData.SetIsNewGallery(false);
		gameData.SetPreviousScene("04_result");
		StartCoroutine
		(
			GameObject.Find("btnGallery").GetComponent<fxBtns>().TouchToLoadLevel
			(
				"07_gallery"
				,blackScreen
			)
		)
		;
	}

	public virtual void BtnAchievement()
	{
		sound.PlaySfxBtnClick();
		googlePlayService.SendMessage("ShowAchievement");
	}

	public virtual void BtnRank()
	{
		sound.PlaySfxBtnClick();
		googlePlayService.SendMessage("ShowLeaderboard");
	}

	public virtual void BtnAd()
	{
		ads.SendMessage("ShowRewardedAd");
	}

	public virtual void GetADReward()
	{
		// Adds the configured reward to the item-point count and re-runs SetUILabel to show the
		// new count and its color.
		userData.SetItemPointCount(userData.ItemPointCount() + gameConfig.AdRewardValue());
		SetUILabel();
	}

	public virtual void Main()
	{
	}
}
