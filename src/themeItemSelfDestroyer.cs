/*
 * Removes a theme item from the scene once the scroll view's focused theme is two or more away
 * from the item's id. Start reads that id from the trailing characters of the object's name.
 */
using UnityEngine;

[System.Serializable]
public class themeItemSelfDestroyer : MonoBehaviour {

	// ------------------------------------------------------------
	// 전역변수

	private scrollRect scrollRect;
	private string itemName;
	private int itemId;
	// ------------------------------------------------------------
	
	
	// ------------------------------------------------------------
	// Set Value

	public void Start () {
		this.scrollRect = 
			GameObject.Find("_mainController").GetComponent<scrollRect>();	
		itemName = this.gameObject.name;
		// A 13-character name ending in "07" yields id 7, a 12-character name uses its single
		// character at index 11, and any other length leaves the id at 0.
		if(itemName.Length == 13) {
			itemName = string.Empty + itemName[11] + itemName[12];
			itemId = UnityScript.Lang.UnityBuiltins.parseInt(itemName);
		} else if(itemName.Length == 12) {
			itemName = string.Empty + itemName[11];
			itemId = UnityScript.Lang.UnityBuiltins.parseInt(itemName);
		}
	}
	// ------------------------------------------------------------

	
	// ------------------------------------------------------------
	// 자기자신 제거 및 기타 함수

	public void Update () {
		// With focus 5, items 4, 5 and 6 stay, while items 3 and 7 are destroyed.
		if(scrollRect.FocusedThemeId() - itemId >= 2 ||
		   scrollRect.FocusedThemeId() - itemId <= -2)
			SelfDestroy();
	}

	public void SelfDestroy() {
		Destroy(this.gameObject);
	}
	// ------------------------------------------------------------

}
