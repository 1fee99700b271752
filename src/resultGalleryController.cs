/*
 * Shows the screen reached after a theme is unlocked, then returns to the lobby after 20 seconds
 * or when BtnLobby is called. Awake caches the data and sound components from the "_var" and
 * "_sound" objects, so Start can play the opening sound and fill in the title, theme image,
 * comment text and congratulation sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class resultGalleryController : MonoBehaviour
{
	userData userData;
	gameData gameData;
	sound sound;
	float timer;
	public Sprite spriteCongratulationKor;
	public Sprite spriteCongratulationEn;

	public resultGalleryController()
	{
	}

	public virtual void Awake()
	{
		userData = GameObject.Find("_var").GetComponent<userData>();
		gameData = GameObject.Find("_var").GetComponent<gameData>();
		sound = GameObject.Find("_sound").GetComponent<sound>();
		timer = 0;
	}

	public virtual void Start()
	{
		sound.PlaySfxGalleryOpen();
		// Theme names are looked up with PresentThemeId() - 1, so the name index here is one below
		// the id used in the resource path on the next line.
		GameObject.Find("uiLabelTitle").GetComponent<Text>().text = string.Empty + gameData.ThemeName((gameData.PresentThemeId() - 1));
		GameObject.Find("themeImage").GetComponent<Image>().sprite = (Sprite)Resources.Load("stageTheme/theme_" + gameData.PresentThemeId(), typeof(Sprite));
		// Only "korean" and "english" are handled; any other language leaves the comment text and
		// congratulation image as the scene set them.
		if (userData.Language() == "korean")
		{
			GameObject.Find("uiTxtComment").GetComponent<Text>().text = "갤러리에 새로운 그림이\n추가되었습니다.\n\n새로운 테마가 열렸습니다.\n로비에서 새로운 테마의 스테이지\n도전하세요!";
			GameObject.Find("txtImage_congratulation").GetComponent<Image>().sprite = spriteCongratulationKor;
		}
		else
		if (userData.Language() == "english")
		{
			GameObject.Find("uiTxtComment").GetComponent<Text>().text = "A new illustration is now unlocked\nin the gallery.\n\nA new Theme opened.\nTry new theme on lobby";
			GameObject.Find("txtImage_congratulation").GetComponent<Image>().sprite = spriteCongratulationEn;
		}
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		// Once the timer passes 20 seconds it is never reset, so BtnLobby runs again on every
		// later frame until the scene changes.
		if (timer >= 20)
		{
			BtnLobby();
		}
	}

	public virtual void BtnLobby()
	{
		Application.LoadLevel("02_lobby");
	}

}
