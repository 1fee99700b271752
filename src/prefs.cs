/*
 * Stores simple values in PlayerPrefs and packs the remove-ad purchase flag into a padded string
 * for cloud save and restore. SetSaveData builds the payload, pads it with EncodeValue and sends
 * it to the "_googlePlayService" object. SetLoadData receives a payload, strips the padding with
 * DecodeValue, applies the flag to userData and reports the outcome to the setting scene. The
 * typed setters and getters wrap PlayerPrefs, keeping arrays as comma-joined strings and booleans
 * as 1 or 0. SetSaveData, SetLoadData and EncodeValue rely on the references and filler string set
 * in Awake.
 */
using UnityEngine;using Boo.Lang;
using UnityEngine.UI;

[System.Serializable]
public class prefs : MonoBehaviour
{
	/// <summary>
	/// Filler characters that EncodeValue mixes into its output; DecodeValue discards whatever is
	/// drawn from here.
	/// </summary>
	private string noiseString;
	private userData userData;
	private GameObject googlePlay;
	private ads ads;

	public virtual void Awake()
	{
		noiseString = "z6xcv26#78bnm45lkjh*545-gfdsaqwe+op097/5?321@&==";
		userData = gameObject.GetComponent<userData>() as userData;
		googlePlay = GameObject.Find("_googlePlayService") as GameObject;
		ads = GameObject.Find("_ads").GetComponent<ads>();
	}

	public virtual void SetSaveData()
	{
		bool flag = (true);
		string x = string.Empty;
		// The payload is the flag's text followed by "!", so "True!" or "False!"; SetLoadData
		// reads one field up to each "!".
		x = x + (userData.IsPurchasedRemoveAd() + "!");
		GameObject.Find("CanvasDebug").SendMessage("Print", "isPurchasedRemoveAd : " + userData.IsPurchasedRemoveAd());
		x = EncodeValue(x);
		// Uploads only when the ad removal is purchased and userData does not report the data as
		// already saved.
		if(userData.IsPurchasedRemoveAd() == flag && !userData.IsSavedData())
		{
			googlePlay.SendMessage("SaveCloud", x);
		}
	}

	public virtual void SetLoadData(string stringValue)
	{
		bool flag = (true);
		Debug.Log("<color=blue>>>> set load data : " + stringValue + "</color>");
		GameObject.Find("CanvasDebug").SendMessage("Print", "/// loaded string value : " + stringValue);
		string text = DecodeValue(stringValue);
		GameObject.Find("CanvasDebug").SendMessage("Print", "/// loaded decoded value : " + text);
		string text2 = string.Empty;
		int num = 0;

		// An empty payload skips parsing and leaves the flag untouched, but still reaches the
		// scene report below.
		if(stringValue != string.Empty)
		{
			for(int i = 0; i <= text.Length - 1; i++)
			{
				object obj = text[i];
				if(obj.ToString() == "!")
				{
					// num counts the "!" separators seen so far, so case 0 handles the first
					// field; text2 collects the characters of the current field.
					switch(num)
					{
						case 0:
						{
							if(text2 == "True")
							{
								userData.SetIsPurchasedRemoveAd(true);
								GameObject.Find("_ads").SendMessage("HideBanner");
							}
							else if(text2 == "False")
							{
								// A "False" from the cloud never clears a local purchase: a true
								// flag stays true and a false one stays false.
								if(userData.IsPurchasedRemoveAd() == flag)
								{
									userData.SetIsPurchasedRemoveAd(true);
								}
								else if(!userData.IsPurchasedRemoveAd())
								{
									userData.SetIsPurchasedRemoveAd(false);
								}
							}

							text2 = string.Empty;
							break;
						}
						case 2:
						{
							text2 = string.Empty;
							break;
						}
					}

					num++;
				}
				else
				{
					text2 = text2 + obj.ToString();
					Debug.Log(">>> strings : " + text2);
				}
			}
		}

		GameObject.Find("CanvasDebug").SendMessage("Print", "isPurchasedRemoveAd : " + userData.IsPurchasedRemoveAd());
		Debug.Log("IsPurchasedRemoveAd : " + userData.IsPurchasedRemoveAd());
		switch(Application.loadedLevelName)
		{
			case "05_setting":
				// Tells the setting screen whether any cloud data arrived, as the string "true" or
				// "false".
				if(stringValue == string.Empty)
				{ 
					GameObject.Find("_settingController").GetComponent<settingController>().LoadResult("false");
				}
				else
				{
					GameObject.Find("_settingController").GetComponent<settingController>().LoadResult("true");
				}

				break;
		}

	}

	public virtual void Start()
	{
		Debug.Log("////// encode value : " + EncodeValue("apple"));
	}

	public virtual void SetInt(string keyValue, int intValue)
	{
		PlayerPrefs.SetInt(keyValue, intValue);
	}

	public virtual int GetInt(string keyValue)
	{
		return PlayerPrefs.GetInt(keyValue);
	}

	public virtual void SetString(string keyValue, string stringValue)
	{
		PlayerPrefs.SetString(keyValue, stringValue);
	}

	public virtual string GetString(string keyValue)
	{
		return PlayerPrefs.GetString(keyValue);
	}

	public virtual void SetArray(string keyValue, UnityScript.Lang.Array arrayValue)
	{
		string x = arrayValue.join(",");
		PlayerPrefs.SetString(keyValue, x);
	}

	public virtual UnityScript.Lang.Array GetArray(string keyValue)
	{
		UnityScript.Lang.Array arrayValue = new UnityScript.Lang.Array();
		string x = PlayerPrefs.GetString(keyValue);
		// A missing key reads as an empty string and yields an empty array; an element that itself
		// contains a comma comes back as two elements.
		if(x != string.Empty)
		{
			foreach(string item in x.Split(','))
			{
				arrayValue.Add(item);
			}
		}

		return arrayValue;
	}

	public virtual void SetBool(string keyValue, bool boolValue)
	{
		bool z = (true);
		int x = 0;
		bool y = boolValue;
		if(y == z)
		{
			x = 1;
		}
		else if(!y)
		{
			x = 0;
		}

		PlayerPrefs.SetInt(keyValue, x);
	}

	public virtual bool GetBool(string keyValue)
	{
		bool x = false;
		// Only a stored 1 reads as true; a missing key gives 0 and so false.
		if(PlayerPrefs.GetInt(keyValue) == 1)
		{
			x = true;
	    }
		else
		{
			x = false;
		}

		return x;
	}

	public virtual string EncodeValue(string stringValue)
	{
		string text = null;
		// Each input character is followed by four filler characters: "ab" becomes 10 characters
		// with 'a' at index 0 and 'b' at index 5. An empty input returns null.
		int num = stringValue.Length * 5;
		for(int i = 0; i <= num - 1; i++)
		{
			if(i % 5 == 0)
			{
				text = text + stringValue[i / 5];
			}
			else
			{
				text = text + noiseString[Random.Range(0, noiseString.Length - 1)];
			}
		}

		return text;
	}

	public virtual string DecodeValue(string stringValue)
	{
		string text = null;
		for(int i = 0; i <= stringValue.Length - 1; i++)
		{
			// Keeps indexes 0, 5, 10 and so on, matching EncodeValue's layout; an empty input
			// returns null.
			if(i % 5 == 0)
			{
				text = text + stringValue[i];
			}
		}

		return text;
	}

	public virtual void  Main()
	{
	}
}
