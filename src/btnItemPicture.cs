/*
 * Forwards an info request to the galleryController on the _galleryController object; Start and
 * Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class btnItemPicture : MonoBehaviour {
		
	void Start () {
		
	}

	void Update () {
		
	}

	void BtnInfo(){
		GameObject.Find ("_galleryController").GetComponent<galleryController> ().BtnInfo ();
	}
}
