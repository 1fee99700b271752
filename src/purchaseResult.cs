/*
 * Reacts to a finished in-app purchase and sets the banner ad at scene start. IapResult marks the
 * ad removal as purchased, hides the banner, saves through prefs and hides the lobby's remove-ad
 * button; AdStarter shows or hides the banner from the stored flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class purchaseResult : MonoBehaviour
{
	private userData userData;
	private lobbyController lobbyController;
	private GameObject ads;
	private debug debug;
	private prefs prefs;

	public virtual void Start()
	{
		userData = GameObject.Find("_var").GetComponent<userData>();
		debug = GameObject.Find("CanvasDebug").GetComponent<debug>();
		ads = GameObject.Find("_ads"); 
		prefs = GameObject.Find("_var").GetComponent<prefs>();
		StartCoroutine(AdStarter());
	}

	public virtual void IapResult(string code)
	{
		ads.SendMessage("HideBanner");
		userData.SetIsPurchasedRemoveAd(true);
		// Runs after the flag is set, so SetSaveData sees a purchase and may upload it.
		prefs.SetSaveData();

		if(Application.loadedLevelName == "02_lobby")
		{
			lobbyController = GameObject.Find("_mainController").GetComponent<lobbyController>();
			lobbyController.HideRemoveAdBtn();
		}
		debug.Print(">> purchase success");
		debug.Print(">> isPurchasedRemoveAd : " + userData.IsPurchasedRemoveAd());
	}

	public virtual IEnumerator AdStarter()
	{
		bool flag = (true);
		// Reads the flag 0.2 seconds after Start rather than at once.
		yield return new WaitForSeconds(0.2f);

		debug.Print(">> IsPurchasedRemoveAd() : " + userData.IsPurchasedRemoveAd());
		if(!userData.IsPurchasedRemoveAd())
		{
			ads.SendMessage("ShowBanner");
		}
		else if(userData.IsPurchasedRemoveAd() == flag)
		{
			ads.SendMessage("HideBanner");
		}
	}

	public virtual void Main()
	{
	}
}
