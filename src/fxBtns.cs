/*
 * Gives UI buttons a shared touch response: each handler plays the "btn_touch" animation and, in
 * all but TouchToOpenUrl, a click sound. Most handlers then wait 0.33 seconds before acting:
 * loading a scene behind a black-screen transition, sending a named message, opening a URL,
 * destroying an object or spawning a tutorial window. Start caches the scene-wide objects the
 * handlers use, so it must run before any of them. Handlers that return IEnumerator do nothing
 * unless the caller passes them to StartCoroutine, as galleryController does.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;

[Serializable]
public class fxBtns : MonoBehaviour
{
	private Animator anim;

	private GameObject ads;

	private GameObject googlePlayService;

	private sound sound;

	private userData userData;

	private gameConfig gameConfig;

	public fxBtns()
	{
	}

	public virtual void Start()
	{
		// Each lookup throws a NullReferenceException here if "_sound" or "_var" is absent from
		// the scene, because GetComponent is called on the null that Find returns.
		sound = GameObject.Find("_sound").GetComponent<sound>();
		anim = ((Component)this).GetComponent<Animator>();
		ads = GameObject.Find("_ads");
		googlePlayService = GameObject.Find("_googlePlayService");
		userData = GameObject.Find("_var").GetComponent<userData>();
		gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
	}

	public virtual void Touched()
	{
		anim.Play("btn_touch");
		sound.PlaySfxBtnClick();
	}

	public virtual IEnumerator TouchToLoadLevel(string sceneValue, GameObject blackScreen)
	{
		anim.Play("btn_touch");
		sound.PlaySfxBtnClick();
		// The delay lets the touch animation play out before the transition starts.
		yield return new WaitForSeconds(0.33f);
		// A fresh copy of the blackScreen prefab is made at the origin, and its Out coroutine
		// receives the scene name; the coroutine is run by this button's component.
		var transition = (GameObject)Object.Instantiate(blackScreen, new Vector3(0f, 0f, 0f), Quaternion.identity);
		StartCoroutine(transition.GetComponent<blackScreen>().Out(sceneValue));
	}

	public virtual IEnumerator TouchToSendMessage(string messageValue)
	{
		anim.Play("btn_touch");
		sound.PlaySfxBtnClick();
		yield return new WaitForSeconds(0.33f);
		var message = messageValue;
		// Messages are matched exactly and case-sensitively; any other string does nothing after
		// the delay.
		if (message == "ShowRewarded")
		{
			print("------------------");
			ads.SendMessage("ShowRewardedAd");
		}
		else if (message == "RewardDown")
		{
			// Adds the configured reward to the stored item points (for example 10 + 5 gives 15),
			// then has the lobby redraw its item bar so the new total shows.
			userData.SetItemPointCount(userData.ItemPointCount() + gameConfig.DownRewardValue());
			var lobbyController = GameObject.Find("_mainController").GetComponent<lobbyController>();
			lobbyController.SetUIItemBar();
		}
		else if (message == "ShowRank")
		{
			print("------------------");
		}
		else if (message == "ShowAchievement")
		{
			print("------------------");
		}
		else if (message == "WindowReviewClose")
		{
			print("====================");
			// The incoming message name is forwarded unchanged as the method to call on
			// "windowReview".
			GameObject.Find("windowReview").SendMessage(messageValue);
		}
		else if (message == "WindowGameAdClose")
		{
			GameObject.Find("windowGameAd").SendMessage("WindowReviewClose");
		}
	}

	public virtual IEnumerator TouchToOpenUrl(string urlValue)
	{
		anim.Play("btn_touch");
		yield return new WaitForSeconds(0.33f);
		if (urlValue != string.Empty)
		{
			Application.OpenURL(urlValue);
		}
	}

	public virtual IEnumerator TouchToDestroy(GameObject obj)
	{
		anim.Play("btn_touch");
		sound.PlaySfxBtnClick();
		// The name "tutorial" is the one TouchToOpenTutorial assigns, so a tutorial window gets
		// its out animation during the wait before it is destroyed.
		if (obj.name == "tutorial")
		{
			obj.GetComponent<Animator>().Play("tutorial_out");
		}
		yield return new WaitForSeconds(0.33f);
		Object.Destroy(obj);
	}

	public virtual IEnumerator TouchToOpenUrlAndDestroy(string urlValue, GameObject obj)
	{
		anim.Play("btn_touch");
		sound.PlaySfxBtnClick();
		yield return new WaitForSeconds(0.33f);
		if (urlValue != string.Empty)
		{
			Application.OpenURL(urlValue);
		}
		// The object is destroyed whether or not a URL was opened.
		Object.Destroy(obj);
	}

	public virtual IEnumerator TouchToOpenTutorial(GameObject obj)
	{
		anim.Play("btn_touch");
		sound.PlaySfxBtnClick();
		yield return new WaitForSeconds(0.33f);
		var tutorialWindow = (GameObject)Object.Instantiate(obj, new Vector3(0f, 0f, 0f), Quaternion.identity);
		// The copy is instantiated without a parent, so it is given the canvas's scale to match
		// the canvas scaling.
		tutorialWindow.GetComponent<RectTransform>().localScale = GameObject.Find("Canvas").GetComponent<RectTransform>().localScale;
		// This name is what TouchToDestroy checks to play the tutorial's out animation.
		tutorialWindow.name = "tutorial";
	}
}
