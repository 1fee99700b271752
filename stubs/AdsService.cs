// Stand-in for the ads service (banner, interstitial and rewarded ads) on the "_ads" object. It
// shows nothing: it keeps whether a banner shows and prints the ads it would play.
using System.Collections;
using UnityEngine;

public class adsService : MonoBehaviour
{
	public bool bannerShown;

	void Awake() { DontDestroyOnLoad(gameObject); }

	void ShowBanner() { bannerShown = true; }

	void HideBanner() { bannerShown = false; }

	void ShowInterstitial() { Engine.Out.WriteLine("interstitial ad"); }

	void ShowRewardedAd()
	{
		Engine.Out.WriteLine("rewarded ad");
		StartCoroutine(Played());
	}

	IEnumerator Played()
	{
		yield return new WaitForSeconds(0.5f);
		SendMessage("GetReward");
	}
}
