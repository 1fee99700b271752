/*
 * Handles a stage button in the lobby. Each tap plays the fxBtns feedback, and when the button is
 * enabled through IsActive, it tells lobbyController to focus the stage within the theme that
 * scrollRect currently has focused.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnStage : MonoBehaviour {
	private lobbyController lobbyController;
	private bool isActive;

	//테마에 속한 스테이지인경우 쓰는거. 
	private scrollRect scrollRect;

	void Awake () {
		// Stays inactive until IsActive(true) is called, so a tap still animates but focuses
		// nothing.
		isActive = false;
	}

	void Start () {
		GetComponent<Button>().onClick.AddListener (Touched);
		lobbyController = GameObject.Find ("_mainController").GetComponent<lobbyController> ();

		scrollRect = GameObject.Find ("_mainController").GetComponent<scrollRect> ();
	}
	public void Touched(){
		print ("////////// " + gameObject.name + " touched : isActive : " + isActive);

		gameObject.GetComponent<fxBtns> ().Touched ();

		if (isActive) {

			int stageIdInt;
			stageIdInt = -1;

			string gameObjectNameString = gameObject.name;
			// The stage id is only the last character of the object's name: "stage3" gives 3, and
			// "stage12" would give 2, so names must end in a single digit.
			stageIdInt = UnityScript.Lang.UnityBuiltins.parseInt(gameObjectNameString[gameObjectNameString.Length - 1].ToString());

			print ("///// touched ////////// stage id : " + stageIdInt);

			lobbyController.BtnStageFocus (scrollRect.FocusedThemeId(), stageIdInt);
		}
	}
	public void IsActive(bool boolValue){
		isActive = boolValue;
	}
}
