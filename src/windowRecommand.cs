/*
 * Shows a window recommending other apps. Start finds the text reader, config and user data on
 * _var, fills the notice, app and close labels from localized keys and plays the opening
 * animation. Each app button opens a URL that gameConfig looks up by name, and BtnClose plays the
 * closing animation and destroys the window 0.6 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[Serializable] public class windowRecommand : MonoBehaviour {

	xmlReader xmlReader;
	
	gameConfig gameConfig;
	
	Animator anim;

	userData userData;

	public Text uiLabelRecommand;

	public Text uiLabelApp1;
	public Text uiLabelApp2;
	public Text uiLabelApp3;

	public Text btnLabelClose;


	public virtual void Start () {

		this.xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		
		this.gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
		this.userData = GameObject.Find("_var").GetComponent<userData>();
		
		anim = GetComponent<Animator>();

		SetUILabel();
		
		anim.Play("windowRecommand_in");
	}

	public virtual void SetUILabel () {

		// The three notice lines are joined with newlines into one label, and each app label
		// stacks its two keys the same way.
		this.uiLabelRecommand.text = this.xmlReader.StringValue("recommandAppNotice0") + "\n"+  
									this.xmlReader.StringValue("recommandAppNotice1") + "\n" + 
									this.xmlReader.StringValue("recommandAppNotice2");

		this.uiLabelApp1.text = this.xmlReader.StringValue("app1_1") + "\n" + 
								this.xmlReader.StringValue("app1_2");
		this.uiLabelApp2.text = this.xmlReader.StringValue("app2_1") + "\n" + 
								this.xmlReader.StringValue("app2_2");
		this.uiLabelApp3.text = this.xmlReader.StringValue("app3_1") + "\n" + 
								this.xmlReader.StringValue("app3_2");

		this.btnLabelClose.text = this.xmlReader.StringValue("nextTime");

		if(this.userData.Language() == "english")
		{ }

	}

		public virtual void BtnSnowman () { Application.OpenURL(this.gameConfig.Url("snowman")); }
		public virtual void BtnApp3 () { Application.OpenURL(this.gameConfig.Url("app3")); }

	public virtual void BtnClose () {
		anim.Play("windowRecommand_out");
		SelfDestroy();
	}

	public virtual void SelfDestroy() { Destroy(transform.gameObject, 0.6f); } 

		public virtual void BtnFood () { Application.OpenURL(this.gameConfig.Url("food")); }
}
