/*
 * Works as a hidden developer switch. Three buttons append digits to a code, and BtnCheat switches
 * gameConfig to develop mode when the collected digits equal 23123, for example after pressing 2,
 * 3, 1, 2, 3 in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class cheat : MonoBehaviour {
	private gameConfig gameConfig;

	private string cheatCode;

	void Start () {
		gameConfig = GameObject.Find ("_var").GetComponent<gameConfig> ();
	}

	void Btn1(){
		// cheatCode starts null, which string concatenation treats as empty, so the first press
		// gives "1".
		cheatCode += "1";
		print (">>> cheatCode : " + cheatCode);
	}
	void Btn2(){
		cheatCode += "2";
		print (">>> cheatCode : " + cheatCode);
	}
	void Btn3(){
		cheatCode += "3";
		print (">>> cheatCode : " + cheatCode);
	}

	void BtnCheat(){
		if (cheatCode == "23123") {
			gameConfig.SetAppMode("develop");

		}

        print(">>> appMode : " + gameConfig.AppMode());

		// This check comes after the comparison, so the notice is also sent when develop mode was
		// already on.
		if (gameConfig.AppMode () == "develop")
			GameObject.Find ("CanvasDebug").SendMessage ("Print", ">> Develop mode start");
	}
}
