/*
 * Runs the gallery scene. Start looks up the shared data, hides the submit button, shows either
 * the empty notice or the scroll view, sets the title and fades in from a black screen. Previous
 * and Next move the scroll content 500 units per picture and keep scrollRectPicture's focus index
 * in step. Info enters a full-screen view that shows every picture's information object, Submit
 * leaves it, and Close returns to the previous scene through fxBtns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class galleryController : MonoBehaviour
{
	private gameData gameData;

	private userData userData;

	private scrollRectPicture scrollRectPicture;

	private xmlReader xmlReader;

	public GameObject notice;

	public GameObject topUI;

	public GameObject bottomUI;

	public GameObject btnSubmit;

	public Sprite bgBlack;

	public Sprite bgBasic;

	private bool isFullScreen;

	public GameObject blackScreen;

	public galleryController()
	{
	}

	public virtual void Start()
	{
		xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		gameData = GameObject.Find("_var").GetComponent<gameData>();
		userData = GameObject.Find("_var").GetComponent<userData>();
		scrollRectPicture = ((Component)this).GetComponent<scrollRectPicture>();
		btnSubmit.SetActive(false);
		isFullScreen = false;
		CheckNotice();
		SetUILabelLanguage();
		GameObject transition = Object.Instantiate(blackScreen, new Vector3(0f, 0f, 0f), Quaternion.identity);
		StartCoroutine(transition.GetComponent<blackScreen>().In());
	}

	public virtual void SetUILabelLanguage()
	{
		GameObject.Find("uiLabelTitle").GetComponent<Text>().text = xmlReader.StringValue("gallery");
	}

	public virtual void CheckNotice()
	{
		// With no pictures, only the notice is shown and the scroll view is never set up; the
		// navigation buttons check the count for this reason.
		if (gameData.GalleryPictureCount() <= 0)
		{
			notice.SetActive(true);
			GameObject.Find("uiLabelNoticeComment").GetComponent<Text>().text = xmlReader.StringValue("galleryNotice");
		}
		else
		{
			notice.SetActive(false);
			StartCoroutine(scrollRectPicture.InitScrollRect());
		}
	}

	public virtual void BtnPrevious()
	{
		GameObject.Find("btnPrevious").GetComponent<fxBtns>().Touched();
		// Going back is allowed only from focus index 1 upward; shifting the content right by 500
		// units shows the previous picture, and the focus index drops by one to match.
		if (gameData.GalleryPictureCount() >= 1 && scrollRectPicture.FocusThemeId() >= 1)
		{
			var scrollContent = GameObject.FindWithTag("scrollContent");
			float newX = scrollContent.GetComponent<RectTransform>().localPosition.x + 500f;
			// localPosition returns a Vector3 struct, so the code copies it, changes x and assigns
			// it back.
			Vector3 position = scrollContent.GetComponent<RectTransform>().localPosition;
			position.x = newX;
			scrollContent.GetComponent<RectTransform>().localPosition = position;
			scrollRectPicture.DecreaseFocusThemeId();
		}
	}

	public virtual void BtnNext()
	{
		GameObject.Find("btnNext").GetComponent<fxBtns>().Touched();
		// For example, with 4 pictures Next works while the focus is 2 or less, so the last index
		// reached is 3.
		if (gameData.GalleryPictureCount() >= 1 && scrollRectPicture.FocusThemeId() <= gameData.GalleryPictureCount() - 2)
		{
			var scrollContent = GameObject.FindWithTag("scrollContent");
			float newX = scrollContent.GetComponent<RectTransform>().localPosition.x - 500f;
			Vector3 position = scrollContent.GetComponent<RectTransform>().localPosition;
			position.x = newX;
			scrollContent.GetComponent<RectTransform>().localPosition = position;
			scrollRectPicture.IncreaseFocusThemeId();
		}
	}

	public virtual void BtnInfo()
	{
		GameObject.Find("btnInfo").GetComponent<fxBtns>().Touched();
		if (gameData.GalleryPictureCount() >= 1)
		{
			topUI.SetActive(false);
			bottomUI.SetActive(false);
			btnSubmit.SetActive(true);
			isFullScreen = true;
			// Every information object is switched on, from index 0 to length - 1.
			UnityScript.Lang.Array array = scrollRectPicture.PictureInformationsArray();
			GameObject pictureInformation = null;
			for (var i = 0; i <= array.length - 1; i++)
			{
				pictureInformation = (GameObject)array[i];
				pictureInformation.SetActive(true);
			}
			GameObject.Find("bgBlack").GetComponent<Animator>().Play("bgBlack_in");
		}
	}

	public virtual void BtnClose()
	{
		// TouchToLoadLevel is a coroutine, so it must be started here; it returns to the scene
		// stored in gameData.PreviousScene.
		StartCoroutine(GameObject.Find("btnClose").GetComponent<fxBtns>().TouchToLoadLevel(gameData.PreviousScene(), blackScreen));
	}

	public virtual void BtnSubmit()
	{
		GameObject.Find("btnSubmit").GetComponent<fxBtns>().Touched();
		// Outside full-screen mode Submit only plays the touch effect; inside it, Submit undoes
		// each step of BtnInfo.
		if (isFullScreen)
		{
			GameObject.Find("bgBlack").GetComponent<Animator>().Play("bgBlack_out");
			topUI.SetActive(true);
			bottomUI.SetActive(true);
			btnSubmit.SetActive(false);
			isFullScreen = false;
			UnityScript.Lang.Array array = scrollRectPicture.PictureInformationsArray();
			GameObject pictureInformation = null;
			for (var i = 0; i <= array.length - 1; i++)
			{
				pictureInformation = (GameObject)array[i];
				pictureInformation.SetActive(false);
			}
		}
	}
}
