/*
 * Shows a window that asks the player to write a review and names the reward. Start collects
 * shared components from _var and the progress bar from _resultController, attaches the window to
 * the Canvas, fills the labels with localized text and plays the opening animation. Choosing to
 * review marks the player as reviewed, adds the review reward to the item points, and refreshes
 * the progress bar and the item point label. Closing goes through fxBtns and ends in
 * WindowReviewClose.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

[Serializable] public class windowReview : MonoBehaviour {

	Animator windowReviewAnim;
	gameConfig gameConfig;
	userData userData;
	RectTransform rect;
	xmlReader xmlReader;
	itemPointExpProgressBar itemPointExpProgressBar;
	Text uiLabelRewardNotice;

	public virtual void Start () {

		this.xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		
		this.gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
		this.userData = GameObject.Find("_var").GetComponent<userData>();
		
		rect = transform.gameObject.GetComponent<RectTransform>();
		windowReviewAnim = GetComponent<Animator>();
		itemPointExpProgressBar = GameObject.Find("_resultController").GetComponent<itemPointExpProgressBar>();
		
		rect.SetParent(GameObject.Find("Canvas").GetComponent<RectTransform>());
		rect.position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		
		GameObject.Find("uiLabelReview").GetComponent<Text>().text = this.xmlReader.StringValue("reviewComment");
		GameObject.Find("btnLabelReview").GetComponent<Text>().text = this.xmlReader.StringValue("writeReview");
		GameObject.Find("btnLabelClose").GetComponent<Text>().text = this.xmlReader.StringValue("later");

		uiLabelRewardNotice = GameObject.Find("uiLabelRewardNotice").GetComponent<Text>();
		
		transform.gameObject.transform.localScale = new Vector3(1,1,1);

		SetUILabel();
		
		windowReviewAnim.Play("windowReview_in");
	}

	public virtual void SetUILabel () {

		uiLabelRewardNotice.text = this.xmlReader.StringValue("rewardNotice1") + " " + this.xmlReader.StringValue("rewardNotice2");
	}

	public virtual void BtnGoogleReview () {
		
		this.userData.SetIsReviewed(true);
		// Goes through SetItemPointCount, so the reward is clamped to the maximum and may solve an
		// item point achievement; it runs before the label below reads the new count.
		this.userData.SetItemPointCount(this.userData.ItemPointCount() + this.gameConfig.ReviewRewardValue());

		StartCoroutine(GameObject.FindWithTag("btnGoogleReview").GetComponent<fxBtns>().TouchToOpenUrlAndDestroy(this.gameConfig.UrlGoogleReview(), transform.gameObject));
		
		this.itemPointExpProgressBar.SetProgressBar();
		GameObject.FindWithTag("uiLabelItemPointCount").GetComponent<Text>().text = "" + this.userData.ItemPointCount();
	}

	public virtual void BtnClose () { StartCoroutine(GameObject.FindWithTag("btnCloseWindowReview").GetComponent<fxBtns>().TouchToSendMessage("WindowReviewClose")); }

	public virtual void WindowReviewClose () {

		windowReviewAnim.Play("windowReview_out");
		// Destroyed after half a second so the exit animation can finish playing.
		Destroy(transform.gameObject, 0.5f);
	}
}
