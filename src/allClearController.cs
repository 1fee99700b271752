/*
 * Shows the all-clear ending in the player's language and returns to the lobby on its own after
 * about 29 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class allClearController : MonoBehaviour {
	private userData userData;

	public GameObject creditImage;
	public Sprite creditEn;
	public Sprite creditKor;
	public Sprite logoEn;
	public Sprite logoKor;
	/// <summary>
	/// Public, so any value set in the editor counts as time already elapsed.
	/// </summary>
	public float timer;

	void Start () {
		userData = GameObject.Find ("_var").GetComponent<userData> ();

		SetUILanguage ();
	}
	void SetUILanguage(){
		// Only english and korean are handled; any other language string leaves the scene's
		// default images and text in place.
		if(userData.Language() == "english"){
			GameObject.Find("endingImage").GetComponent<Image>().sprite = logoEn;
			GameObject.Find ("creditImage").GetComponent<Image> ().sprite = creditEn;
			GameObject.Find ("uiLabelThanks").GetComponent<Text> ().text = "Thank you.\nWe preparing new stages.";
		}else if(userData.Language() == "korean"){
			GameObject.Find("endingImage").GetComponent<Image>().sprite = logoKor;
			GameObject.Find ("creditImage").GetComponent<Image> ().sprite = creditKor;
			GameObject.Find ("uiLabelThanks").GetComponent<Text> ().text = "감사합니다.\n업데이트 준비중입니다.";
		}
	}

	void Update () {
		timer += Time.deltaTime;
		// Uses >= so that a long frame which jumps past 29 seconds still triggers the return.
		if (timer >= 29) {
			BtnLobby();
		}
	}

	void BtnLobby(){
		Application.LoadLevel ("02_lobby");
	}
}
