/*
 * Runs the title screen. On start it fades in from a black-screen prefab, shows the version label,
 * starts lobby music through the persistent sound object and swaps the title and start sprites for
 * the saved language. The start button hands off to an fxBtns coroutine that loads the lobby scene
 * with the same black-screen prefab. The other button forwards a leaderboard request by message.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class title : MonoBehaviour {

	// --------------------------------------------------------
	// 전역변수

	private gameConfig gameConfig;
	private userData userData;
	private sound sound;
	
	public GameObject blackScreen;
	public Text uiLabelBi;
	
	public Sprite spriteTitleEng;
	public Sprite spriteTxtStartEng;
	public Sprite spriteTitleKor;
	public Sprite spriteTxtStartKor;
	// --------------------------------------------------------
	
	
	// --------------------------------------------------------
	// 초기화 함수

	public void Awake () {
		// Fetched in Awake so the reference is ready before Start plays the lobby music.
		this.sound = GameObject.Find("_sound").GetComponent<sound>();
	}
	
	public void Start () {
		this.gameConfig = 
			GameObject.Find("_var").GetComponent<gameConfig>();
		this.userData = 
			GameObject.Find("_var").GetComponent<userData>();
		
		// The instance is placed at the origin, and its In coroutine runs on this component.
		GameObject InA = 
			Instantiate(blackScreen, 
			            new Vector3(0,0,0), 
			            Quaternion.identity) as GameObject;
		StartCoroutine(InA.GetComponent<blackScreen>().In());
		// The label is a fixed credit line with the configured version appended.
		uiLabelBi.text = 
			"MELRANIX STUDIO 2016 Find the Difference Snowman. ver " + 
			this.gameConfig.Ver();
		
		this.sound.PlayBgm("lobby");
		
		SetTitle();
	}
	// --------------------------------------------------------
	
	
	// --------------------------------------------------------
	// 버튼 관련 함수

	public void SetTitle() {
		// Any language other than these two leaves the sprites as they are in the scene.
		switch(this.userData.Language()) {
		case "korean" :
			GameObject.Find("title").
				GetComponent<Image>().sprite = spriteTitleKor;
			GameObject.Find("start").
				GetComponent<Image>().sprite = spriteTxtStartKor;
			break;
		case "english" :
			GameObject.Find("title").
				GetComponent<Image>().sprite = spriteTitleEng;
			GameObject.Find("start").
				GetComponent<Image>().sprite = spriteTxtStartEng;
			break;
		}
	}
	
	public void BtnStart() {
		StartCoroutine(
			GameObject.Find("btnStart").
			GetComponent<fxBtns>().TouchToLoadLevel("02_lobby", blackScreen));
	}

	public void BtnGoogle() {
		// SendMessage calls a method of that name on the components of the object found here.
		GameObject.Find("_googlePlayService").SendMessage("ShowLeaderboard");
	}
	// --------------------------------------------------------
}
