/*
 * Shows the tutorial overlay. On start it attaches itself to the Canvas, picks the Korean or
 * English image and fills the opt-out label from the xmlReader strings. Its close button removes
 * it through an fxBtns destroy coroutine. Its opt-out button toggles the userData tutorial flag,
 * and the checkbox sprite shows the new state.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class tutorial : MonoBehaviour {

	// ------------------------------------------------------------
	// 전역변수

	private userData userData;
	private RectTransform rect;
	private xmlReader xmlReader;
	public Sprite checkSprite;
	public Sprite checkSpriteTrue;
	public Sprite tutorial_en;
	public Sprite tutorial_kor;
	// ------------------------------------------------------------


	// ------------------------------------------------------------
	// 최초 설정 함수

	public void Awake () {
		// Looked up in Awake so the references exist before Start and any button press.
		this.userData = 
			GameObject.Find("_var").GetComponent<userData>();
		this.xmlReader = 
			GameObject.Find("_var").GetComponent<xmlReader>();
		this.rect = GetComponent<RectTransform>();
	}
	
	public void Start () {
		// SetParent keeps the world transform by default, which can change the local scale, so the
		// scale is reset to 1 afterwards.
		this.rect.SetParent(
			GameObject.Find("Canvas").GetComponent<RectTransform>());
		this.rect.position = 
			GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// Any other language keeps the prefab's own sprite.
		if(this.userData.Language() == "korean")
			GetComponent<Image>().sprite = this.tutorial_kor;
		else if(this.userData.Language() == "english")
			GetComponent<Image>().sprite = this.tutorial_en;
		GameObject.Find("btnLabelNever").
			GetComponent<Text>().text 
				= this.xmlReader.StringValue("tutorialNever");
	}
	// ------------------------------------------------------------

	
	// ------------------------------------------------------------
	// 버튼 관련 함수

	public void BtnClose() {
		StartCoroutine(GameObject.Find("btnCloseTutorial").GetComponent<fxBtns>().
		               TouchToDestroy(this.gameObject));
	}

	public void NeverTutorial() {
		// The checked sprite means the tutorial is now switched off, so pressing while the flag is
		// on checks the box, and pressing again unchecks it.
		if(this.userData.IsTutorial() == true) {
			GameObject.Find("btnNeverTutorial").
				GetComponent<Image>().sprite = this.checkSpriteTrue;
			this.userData.SetIsTutorial(false);
		} else {
			GameObject.Find("btnNeverTutorial").
				GetComponent<Image>().sprite = this.checkSprite;
			this.userData.SetIsTutorial(true);
			
		}
	}
	// ------------------------------------------------------------

}
