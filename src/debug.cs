/*
 * Keeps an on-screen debug log that survives scene loads. In develop mode, Print appends lines to
 * the label; otherwise its calls are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class debug : MonoBehaviour {
	private gameConfig gameConfig;
	private userData userData;

	//UI
	public Text uiLabelDebug;

	void Start(){
		DontDestroyOnLoad (gameObject);
		gameConfig = GameObject.Find ("_var").GetComponent<gameConfig> ();
		userData = GameObject.Find ("_var").GetComponent<userData> ();

		// The label is set once at Start. If develop mode is switched on later, it stays empty
		// until Print appends to it.
		if (gameConfig.AppMode () == "develop") uiLabelDebug.text = ">> develop mode start";
		else uiLabelDebug.text = string.Empty;
	}

	public void Print(string stringValue){
		if(gameConfig.AppMode() == "develop") uiLabelDebug.text += "\n" + stringValue;
	}
}
