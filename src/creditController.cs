/*
 * Runs the credits screen. Awake looks up xmlReader and userData on _var so they are ready before
 * Start, which fades in from black and fills in the title and credit image for the current
 * language. BtnClose hands the blackScreen prefab to the close button's fxBtns to leave for the
 * settings scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class creditController : MonoBehaviour {
	public GameObject blackScreen;
	private xmlReader xmlReader;
	public Sprite spriteEn;
	public Sprite spriteKo;
	private userData userData;

	void Awake(){
		xmlReader = GameObject.Find ("_var").GetComponent<xmlReader> ();
		userData = GameObject.Find ("_var").GetComponent<userData> ();
	}

	void Start () {
		// The new instance plays its in clip and destroys itself. The blackScreen field itself
		// stays the prefab, which BtnClose passes on.
		GameObject blackScreenObject = Instantiate (this.blackScreen, new Vector3 (0, 0, 0), Quaternion.identity)as GameObject;
		StartCoroutine (blackScreenObject.GetComponent<blackScreen>().In());

		SetUILabelLanguage ();
	}

	void BtnClose(){
		StartCoroutine(GameObject.Find("btnClose").GetComponent<fxBtns>().TouchToLoadLevel("05_setting", blackScreen));
	}

	void SetUILabelLanguage(){
		GameObject.Find ("uiLabelTitle").GetComponent<Text> ().text = xmlReader.StringValue ("credit");

		string userDataLanguage = userData.Language ();
		if (userDataLanguage == "english") {
			GameObject.Find ("creditInfo").GetComponent<Image>().sprite = spriteEn;
		} else if (userDataLanguage == "korean") {
			GameObject.Find ("creditInfo").GetComponent<Image>().sprite = spriteKo;
		}
	}
}
