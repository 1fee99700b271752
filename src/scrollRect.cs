/*
 * Drives a horizontal lobby carousel of themes spaced 560 units apart, snapping the content box so
 * one theme sits in focus. Start starts InitScrollRect, which waits 0.1 seconds, sizes the box,
 * builds items and moves toward the highest opened theme. Update rebuilds nearby items every 0.1
 * seconds. When a touch or mouse press is released, Update waits for the horizontal speed to drop
 * inside ±200, then Revision picks the nearest theme and Update eases the box onto it. Item
 * objects are found by their "contentItem" + index names, which every Set method relies on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class scrollRect : MonoBehaviour
{
	gameData gameData;
	userData userData;
	lobbyController lobbyController;
	GameObject contentBox;
	public GameObject contentPrefab;
	int focusedThemeId;
	int focusedStageId;
	bool isAlign;
	bool isRevision;
	int revisionPurposeValue;
	float revisionValue;
	/// <summary>
	/// False while a snap is under way, from Revision until Update places the box on its target.
	/// </summary>
	bool isReady;
	float refreshTimer;
	public Sprite blankSprite;
	public Sprite stageBtnDisable;
	public Sprite stageBtnBasic;
	public Sprite stageBtnRed;
	public Sprite stageBtnOrange;
	public Sprite stageBtnYellow;
	public Sprite stageBtnGreen;
	/// <summary>
	/// Set true only after the init coroutine has started; because that coroutine first waits, the
	/// first finished snap in Update sees it true and fades out the black screen.
	/// </summary>
	bool isFirst;

	public virtual void Start()
	{
		contentBox = GameObject.FindWithTag("scrollContent");
		gameData = GameObject.Find("_var").GetComponent<gameData>();
		userData = GameObject.Find("_var").GetComponent<userData>();
		lobbyController = GameObject.Find("_mainController").GetComponent<lobbyController>();
		refreshTimer = 0;
		isAlign = false;
		isRevision = false;
		StartCoroutine(InitScrollRect());
		isFirst = true;
	}

	public virtual IEnumerator InitScrollRect()
	{
		yield return new WaitForSeconds(0.1f);
		SetContentBoxSize();
		SetContents();
		isReady = true;
		Revision(userData.OpenedThemeId());
	}

	public virtual void Update()
	{
		refreshTimer += Time.deltaTime;
		if (refreshTimer >= 0.1f)
		{
			SetContents();
			refreshTimer = 0;
		}
		// Any touch cancels the alignment and snapping, so the user's drag moves the box freely;
		// isAlign is set again only when that touch ends.
		if (Input.touchCount >= 1)
		{
			isAlign = false;
			isRevision = false;
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				isAlign = true;
			}
		}
		if (Input.GetButtonDown("Fire1"))
		{
			isAlign = false;
			isRevision = false;
		}
		else
		if (Input.GetButtonUp("Fire1"))
		{
			isAlign = true;
		}
		if (isAlign && Input.touchCount <= 0)
		{
			// Snapping starts only once the fling has slowed to between -200 and 200; the leftover
			// horizontal speed is then zeroed so the ScrollRect stops moving the box during the
			// snap.
			if (GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity.x <= 200)
			{
				if (GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity.x >= -200)
				{
					Vector2 tempVelocity = GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity;
					tempVelocity.x = 0;
					GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity = tempVelocity;
					isAlign = false;
					Revision(FocusedThemeId());
				}
			}
		}
		if (isRevision && Input.touchCount <= 0)
		{
			// Each frame moves one fifth of the remaining distance, e.g. from -1000 toward -1120
			// the first step is -24, reaching -1024.
			revisionValue = (revisionPurposeValue - contentBox.GetComponent<RectTransform>().localPosition.x) / 5;
			Vector3 tempPos = contentBox.GetComponent<RectTransform>().localPosition;
			tempPos.x = contentBox.GetComponent<RectTransform>().localPosition.x + revisionValue;
			contentBox.GetComponent<RectTransform>().localPosition = tempPos;
			// When a step falls within ±0.05 the box is placed exactly on the target, which ends
			// the snap.
			if (revisionValue <= 0.05f)
			{
				if (revisionValue >= -0.05f)
				{
					tempPos = contentBox.GetComponent<RectTransform>().localPosition;
					tempPos.x = revisionPurposeValue;
					contentBox.GetComponent<RectTransform>().localPosition = tempPos;
					isRevision = false;
					isReady = true;
					lobbyController.SetUIScore();
					if (isFirst)
					{
						lobbyController.BlackScreenOut();
						isFirst = false;
					}
				}
			}
		}
	}

	public virtual void SetContentBoxPosition()
	{
		// Clears isFirst, so if this runs before the first snap finishes, that snap will not call
		// BlackScreenOut.
		if (isFirst)
		{
			Vector3 tempPos = contentBox.GetComponent<RectTransform>().localPosition;
			tempPos.x = (userData.OpenedThemeId() * -560);
			contentBox.GetComponent<RectTransform>().localPosition = tempPos;
			isFirst = false;
		}
	}

	public virtual void Revision(int focusedThemeId)
	{
		isReady = false;
		// Theme n is centred when the box is at -560 * n, e.g. theme 2 at -1120.
		revisionPurposeValue = focusedThemeId * -560;
		isRevision = true;
		lobbyController.SetFocusedThemeId(focusedThemeId);
		lobbyController.SetUIScore();
	}

	public virtual int FocusedThemeId()
	{
		// Rounds to the nearest theme: at x = -1000, 1000 / 560 gives 1, and the remainder 440 is
		// over the half-step 280, so the result is 2.
		focusedThemeId = UnityBuiltins.parseInt(contentBox.GetComponent<RectTransform>().localPosition.x * -1 / 560) + ((contentBox.GetComponent<RectTransform>().localPosition.x * -1 % 560 <= 280) ? 0 : 1);
		return focusedThemeId;
	}

	public virtual void SetContentBoxSize()
	{
		int tempValue = 0;
		// Width covers the 265 offset of the first item plus 560 per later theme plus 820 units of
		// end space, e.g. 3 themes give 265 + 1120 + 820 = 2205.
		tempValue = 265 + (gameData.ThemeCount() - 1) * 560 + 720 + 100;
		contentBox.GetComponent<RectTransform>().sizeDelta = new Vector2(tempValue, 0);
	}

	public virtual void SetContents()
	{
		int firstPosX = 265;
		int i = 0;
		// Builds only the focused theme and its two neighbours; FocusedThemeId is recomputed on
		// each loop check, so the range follows the box if it moves mid-loop.
		for (i = FocusedThemeId() - 1; i <= FocusedThemeId() + 1; i++)
		{
			// The lookup by name keeps an item from being created twice, since this runs every 0.1
			// seconds.
			if (i >= 0 && i <= gameData.ThemeCount() - 1 && GameObject.Find("contentItem" + i) == null)
			{
				GameObject tempObj = null;
				RectTransform tempRectTrans = null;
				tempObj = Instantiate(contentPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				tempRectTrans = tempObj.GetComponent<RectTransform>();
				tempRectTrans.SetParent(GameObject.FindWithTag("scrollContent").GetComponent<RectTransform>());
				tempObj.transform.localScale = new Vector3(1, 1, 1);
				Vector3 tempPos = tempRectTrans.localPosition;
				tempPos.x = firstPosX + 560 * i;
				tempRectTrans.localPosition = tempPos;
				tempPos = tempRectTrans.localPosition;
				tempPos.y = -120;
				tempRectTrans.localPosition = tempPos;
				// The content's world z is written into the item's local z.
				float tempZ = GameObject.FindWithTag("scrollContent").GetComponent<RectTransform>().position.z;
				tempPos = tempRectTrans.localPosition;
				tempPos.z = tempZ;
				tempRectTrans.localPosition = tempPos;
				// The name must be set before the three calls below, because they find the item's
				// children through this name.
				tempObj.name = "contentItem" + i;
				SetThemeSprite(i);
				SetThemeUILabel(i);
				SetStageBtn(i);
			}
		}
	}

	public virtual void SetThemeSprite(int themeId)
	{
		int openedThemeCount = 0;
		openedThemeCount = userData.OpenedThemeId();
		// Themes up to and including the opened theme id count as unlocked; their art is stored
		// one-based, so theme 0 loads "theme_1".
		if (themeId <= openedThemeCount)
		{
			Sprite tempSprite = (Sprite)Resources.Load("stageTheme/theme_" + (themeId + 1), typeof(Sprite));
			GameObject.Find("contentItem" + themeId + "/imageTheme").GetComponent<Image>().sprite = tempSprite;
		}
		else
		{
			GameObject.Find("contentItem" + themeId + "/imageTheme").GetComponent<Image>().sprite = blankSprite;
		}
	}

	public virtual void SetThemeUILabel(int themeId)
	{
		GameObject.Find("contentItem" + themeId + "/uiLabelThemeName").GetComponent<Text>().text = gameData.ThemeName(themeId);
	}

	public virtual void SetStageUILabel(int themeId, int stageId)
	{
		// A stage id of 999 clears the label; other ids are shown one-based.
		if (stageId == 999)
		{
			GameObject.Find("contentItem" + themeId + "/uiLabelStageNum").GetComponent<Text>().text = string.Empty;
		}
		else
		if (userData.Language() == "korean")
		{
			GameObject.Find("contentItem" + themeId + "/uiLabelStageNum").GetComponent<Text>().text = "스테이지 " + (stageId + 1);
		}
		else
		{
			GameObject.Find("contentItem" + themeId + "/uiLabelStageNum").GetComponent<Text>().text = "STAGE " + (stageId + 1);
		}
	}

	public virtual void SetStageBtn(int themeId)
	{
		int openedThemeCount = 0;
		openedThemeCount = userData.OpenedThemeId();
		int stageCount = 0;
		stageCount = gameData.StageCount(themeId);
		print("/// openedThemeId : " + userData.OpenedThemeId());
		print("/// stageCount : " + stageCount);
		Array recordArray = new Array();
		int i = 0;
		// There are ten stage points, 0 to 9; points beyond the theme's stage count are hidden.
		for (i = 0; i <= 9; i++)
		{
			if (i <= stageCount - 1)
			{
				GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).SetActive(true);
			}
			else
			{
				GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).SetActive(false);
			}
		}
		// For unlocked themes each stage with a record gets a colour from its score: 0 or less
		// basic, 1–39 red, 40–59 orange, 60–79 yellow, above 79 green; e.g. 45 shows orange.
		// Stages past the end of the record array get the disabled sprite and are not made active.
		if (themeId <= openedThemeCount)
		{
			recordArray = userData.RecordArray(themeId);
			for (i = 0; i <= stageCount - 1; i++)
			{
				if (i <= recordArray.length - 1)
				{
					if (UnityBuiltins.parseInt((recordArray[i]).ToString()) <= 0)
					{
						GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).GetComponent<Image>().sprite = stageBtnBasic;
					}
					else
					if (UnityBuiltins.parseInt((recordArray[i]).ToString()) <= 39)
					{
						GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).GetComponent<Image>().sprite = stageBtnRed;
					}
					else
					if (UnityBuiltins.parseInt((recordArray[i]).ToString()) <= 59)
					{
						GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).GetComponent<Image>().sprite = stageBtnOrange;
					}
					else
					if (UnityBuiltins.parseInt((recordArray[i]).ToString()) <= 79)
					{
						GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).GetComponent<Image>().sprite = stageBtnYellow;
					}
					else
					if (UnityBuiltins.parseInt((recordArray[i]).ToString()) > 79)
					{
						GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).GetComponent<Image>().sprite = stageBtnGreen;
					}
					GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).GetComponent<btnStage>().IsActive(true);
				}
				else
				{
					GameObject.Find("contentItem" + themeId + "/stagePoints/stagePoint" + i).GetComponent<Image>().sprite = stageBtnDisable;
				}
			}
			print(">>>>>>> openedThemeCount : " + openedThemeCount);
			// The theme's focus stage is reset to its opened stage each time the item is built,
			// then the lobby focus and label follow it.
			userData.SetFocusStageId(themeId, userData.OpenedStageId(themeId));
			lobbyController.BtnStageFocus(themeId, userData.FocusStageId(themeId));
			SetStageUILabel(themeId, userData.FocusStageId(themeId));
		}
		else
		{
			// Locked themes hide the focus marker but still set the label from the stored focus
			// stage.
			GameObject.Find("contentItem" + themeId + "/stagePoints/stageFocus").SetActive(false);
			SetStageUILabel(themeId, userData.FocusStageId(themeId));
		}
	}

	/// <summary>
	/// False until the first init finishes and again during each snap, so callers can wait for the
	/// carousel to settle.
	/// </summary>
	public virtual bool IsReady()
	{
		return isReady;
	}

}
