/*
 * Fills the fail screen's labels with strings that xmlReader looks up by key. It shows the Korean
 * text sprite when the language is "korean" and the English one for any other value, then resizes
 * that image to the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class fxFail : MonoBehaviour
{
	private xmlReader xmlReader;

	private userData userData;

	public Sprite txt_kor;

	public Sprite txt_en;

	public fxFail()
	{
	}

	public virtual void Start()
	{
		xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		userData = GameObject.Find("_var").GetComponent<userData>();
		GameObject.Find("txt_timeOver").GetComponent<Text>().text = xmlReader.StringValue("timeOver");
		GameObject.Find("txt_comment").GetComponent<Text>().text = xmlReader.StringValue("failComment");
		if (userData.Language() == "korean")
		{
			GameObject.Find("txt").GetComponent<Image>().sprite = txt_kor;
		}
		else
		{
			GameObject.Find("txt").GetComponent<Image>().sprite = txt_en;
		}
		GameObject.Find("txt").GetComponent<Image>().SetNativeSize();
	}
}
