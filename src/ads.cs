/*
 * Routes a finished rewarded ad to the controller of the current scene, and asks another component
 * on the same object to show one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ads : MonoBehaviour{
	private GameObject ay;

	public void Awake(){
		ay = gameObject;
	}

	public void Start(){
	}

	public void GetReward(){
		string stageLevelNameString = Application.loadedLevelName;

		// Only the lobby and result scenes grant a reward; in any other scene the call does
		// nothing.
		if (stageLevelNameString == "02_lobby") {
			GameObject.Find("_mainController").GetComponent<lobbyController>().GetADReward();
		} else if (stageLevelNameString == "04_result") {
			GameObject.Find("_resultController").GetComponent<resultController>().GetADReward();
		}
	}
	public void ShowUnityAds(){
		print ("/////////////// show unity ads");
		// SendMessage reaches every script on this object, so ShowRewardedAd must be implemented
		// by a component attached alongside this one.
		ay.SendMessage ("ShowRewardedAd");
	}
}
