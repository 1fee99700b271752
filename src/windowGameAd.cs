/*
 * Runs a popup offering another game for download. Start gathers the text reader, config and user
 * data from the _var object, attaches the window to the Canvas at its position, fills the labels
 * with localized strings and plays the opening animation. The download button records the choice
 * in userData and hands URL opening and a reward message to fxBtns coroutines. Closing also goes
 * through fxBtns as a message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

[Serializable] public class windowGameAd : MonoBehaviour {
	
	Animator windowGameAdAnim;
	gameConfig gameConfig;
	userData userData;
	RectTransform rect;
	xmlReader xmlReader;

	public virtual void Start () {

		xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		
		gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
		userData = GameObject.Find("_var").GetComponent<userData>();
		
		rect = transform.gameObject.GetComponent<RectTransform>();
		windowGameAdAnim = GetComponent<Animator>();
		
		rect.SetParent(GameObject.Find("Canvas").GetComponent<RectTransform>());
		rect.position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		
		GameObject.Find("btnLabelClose").GetComponent<Text>().text = this.xmlReader.StringValue("later");
		GameObject.Find("btnLabelDownload").GetComponent<Text>().text = this.xmlReader.StringValue("download");
		
		GameObject.Find("uiLabelDownloadComment").GetComponent<Text>().text = this.xmlReader.StringValue("downloadComment");
		GameObject.Find("uiLabelTitle").GetComponent<Text>().text = this.xmlReader.StringValue("downloadTitle");
		
		// Scale is reset to 1 after the window is placed under the Canvas.
		transform.gameObject.transform.localScale = new Vector3(1,1,1);
		windowGameAdAnim.Play("windowReview_in");
	}

	public virtual void BtnGameDownload () {

		this.userData.SetIsGameDownload(true);

		StartCoroutine(GameObject.FindWithTag("btnGameDownload").GetComponent<fxBtns>().TouchToOpenUrlAndDestroy(gameConfig.Url47FindDifference(), transform.gameObject));
		StartCoroutine(GameObject.Find("btnDownload").GetComponent<fxBtns>().TouchToSendMessage("RewardDown"));
	}

	public virtual void BtnClose () { StartCoroutine(GameObject.FindWithTag("btnCloseGameAd").GetComponent<fxBtns>().TouchToSendMessage("WindowGameAdClose")); }

	public virtual void WindowReviewClose () {
		windowGameAdAnim.Play("windowReview_out");
		// The half-second delay lets the exit animation play before the window is removed.
		Destroy(transform.gameObject, 0.5f);
	}
}
