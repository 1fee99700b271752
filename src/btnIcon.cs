/*
 * Makes its object tappable by adding a Button at Start. Each tap is reported to ingameController
 * as correct or incorrect, according to a flag that other code sets through SetIsIncorrect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class btnIcon : MonoBehaviour {
	private ingameController ingameController;
	private bool isIncorrect;

	void Start () {
		ingameController = GameObject.Find ("_mainController").GetComponent<ingameController> ();
		gameObject.AddComponent (typeof(Button));
		GetComponent<Button> ().onClick.AddListener (TouchBtn);
	}

	public void SetIsIncorrect(bool boolValue){
		isIncorrect = boolValue;
	}
	public bool IsIncorrect(){
		return isIncorrect;
	}

	public void TouchBtn() {
		if (isIncorrect) {
			// The incorrect path is a coroutine started on this button, so it stops if this object
			// is destroyed or deactivated.
			StartCoroutine(ingameController.TouchBtnIncorrect());
		} else {
			ingameController.TouchBtnCorrect();
		}
	}

	IEnumerator DebugAuto(){
		yield return new WaitForSeconds (0.5f);
		StartCoroutine(ingameController.TouchBtnIncorrect());
	}
}
