/*
 * Loads three XML text assets from Resources through a chain of coroutines, each started by the
 * one before it. Theme records become thirteen parallel column arrays that are handed to gameData.
 * Gallery records become one row per theme. UI strings become three parallel arrays keyed by
 * codename. The lookup methods read these arrays and pick the English or Korean text from
 * userData's language. Lookups made before the chain reaches the step that fills their array find
 * it unset.
 */
using Boo.Lang;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityScript.Lang;
using System.Xml;

[System.Serializable]
public partial class xmlReader : MonoBehaviour
{
	private gameData gameData;
	private userData userData;
	private TextAsset asset;
	private XmlDocument doc;
	private XmlNodeList nodes;
	private Array codeNameArray;
	private Array englishArray;
	private Array koreanArray;
	private Array galleryArray;
	public xmlReader() { }
	public virtual void Awake()
	{
		// Both components must sit on this GameObject, and Awake runs before Start, so gameData is
		// set by the time MakeArray calls SetThemeData.
		gameData = gameObject.GetComponent<gameData>();
		userData = gameObject.GetComponent<userData>();
	}

	// Use this for initialization
	public virtual void Start()
	{
		StartCoroutine(MakeArray());
	}

	public virtual IEnumerator MakeArray()
	{
		Array themeNameKoreanArray = new Array();
		Array themeNameEnglishArray = new Array();
		Array themeStageCountArray = new Array();
		Array stage1TypeNumArray = new Array();
		Array stage2TypeNumArray = new Array();
		Array stage3TypeNumArray = new Array();
		Array stage4TypeNumArray = new Array();
		Array stage5TypeNumArray = new Array();
		Array stage6TypeNumArray = new Array();
		Array stage7TypeNumArray = new Array();
		Array stage8TypeNumArray = new Array();
		Array stage9TypeNumArray = new Array();
		Array stage10TypeNumArray = new Array();
		Array themeDataArray = new Array();
		asset = (TextAsset)Resources.Load("themeData");
		// Resources.Load is synchronous, so yielding the asset only pauses the coroutine until the
		// next frame.
		yield return asset;
		doc = new XmlDocument();
		doc.LoadXml(asset.text);
		// Each record under the root data element is one theme; SelectSingleNode returns null for
		// a missing child, so a record lacking any listed field throws on InnerText.
		nodes = doc.SelectNodes("data/record");
		foreach (XmlNode node in nodes)
		{
			themeNameKoreanArray.Add(node.SelectSingleNode("themenamekorean").InnerText);
			themeNameEnglishArray.Add(node.SelectSingleNode("themenameenglish").InnerText);
			themeStageCountArray.Add(node.SelectSingleNode("themestagecount").InnerText);
			stage1TypeNumArray.Add(node.SelectSingleNode("stage1typenum").InnerText);
			stage2TypeNumArray.Add(node.SelectSingleNode("stage2typenum").InnerText);
			stage3TypeNumArray.Add(node.SelectSingleNode("stage3typenum").InnerText);
			stage4TypeNumArray.Add(node.SelectSingleNode("stage4typenum").InnerText);
			stage5TypeNumArray.Add(node.SelectSingleNode("stage5typenum").InnerText);
			stage6TypeNumArray.Add(node.SelectSingleNode("stage6typenum").InnerText);
			stage7TypeNumArray.Add(node.SelectSingleNode("stage7typenum").InnerText);
			stage8TypeNumArray.Add(node.SelectSingleNode("stage8typenum").InnerText);
			stage9TypeNumArray.Add(node.SelectSingleNode("stage9typenum").InnerText);
			stage10TypeNumArray.Add(node.SelectSingleNode("stage10typenum").InnerText);
		}
		// Column-major layout: index 0 holds Korean names, 1 holds English names, 2 holds stage
		// counts, and 3 to 12 hold the type numbers for stages 1 to 10. Each column has one string
		// per record, in file order.
		themeDataArray.Add(themeNameKoreanArray);
		themeDataArray.Add(themeNameEnglishArray);
		themeDataArray.Add(themeStageCountArray);
		themeDataArray.Add(stage1TypeNumArray);
		themeDataArray.Add(stage2TypeNumArray);
		themeDataArray.Add(stage3TypeNumArray);
		themeDataArray.Add(stage4TypeNumArray);
		themeDataArray.Add(stage5TypeNumArray);
		themeDataArray.Add(stage6TypeNumArray);
		themeDataArray.Add(stage7TypeNumArray);
		themeDataArray.Add(stage8TypeNumArray);
		themeDataArray.Add(stage9TypeNumArray);
		themeDataArray.Add(stage10TypeNumArray);
		gameData.SetThemeData(themeDataArray);
		// The gallery load starts only after the theme data has been handed over, which keeps the
		// three loads in sequence.
		StartCoroutine(MakeGalleryArray());
	}

	public virtual IEnumerator MakeGalleryArray()
	{
		// 갤러리
		this.galleryArray = new Array();
		this.asset = (TextAsset)Resources.Load("galleryData");
		yield return asset;
		this.doc = new XmlDocument();
		this.doc.LoadXml(this.asset.text);
		this.nodes = this.doc.SelectNodes("data/record");
		foreach (XmlNode node in this.nodes)
		{
			Array galleryDataArray = new Array();
			// Row layout is [0] picture count, [1] English text, [2] Korean text, all kept as
			// strings.
			galleryDataArray.Add(node.SelectSingleNode("picturecount").InnerText);
			galleryDataArray.Add(node.SelectSingleNode("string1en").InnerText);
			galleryDataArray.Add(node.SelectSingleNode("string1ko").InnerText);
			this.galleryArray.Add(galleryDataArray);
		}
		// These two logs index 0 and 1, so they expect at least two gallery records.
		print(">>>>>>>> gallery array : " + this.galleryArray[0]);
		print(">>>>>>>> gallery array : " + this.galleryArray[1]);
		StartCoroutine(MakeLanguageArray());
	}

	public virtual string GalleryString(int themeId)
	{
		print(">>>>>>>> theme id : " + themeId);
		Array tempArray = new Array();
		string returnString = null;
		// themeId is a zero-based index into the gallery records in file order.
		tempArray = this.galleryArray[themeId] as Array;
		// Any language value other than "english" or "korean" leaves returnString null.
		if (this.userData.Language() == "english")
		{
			returnString = SetString(tempArray[1].ToString());
		}
		else if (this.userData.Language() == "korean")
		{
			returnString = SetString(tempArray[2].ToString());
		}
		return returnString;
	}

	public virtual int GalleryPictureCount(int themeId)
	{
		Array tempArray = new Array();
		int returnNum;
		tempArray = this.galleryArray[themeId] as Array;
		// The count is stored as text, so it is parsed on each call. For example, "12" returns 12.
		returnNum = UnityBuiltins.parseInt(tempArray[0].ToString());
		return returnNum;
	}

	public virtual IEnumerator MakeLanguageArray()
	{
		// 영문/한글 배열 데이터 가져오기
		this.codeNameArray = new Array();
		this.englishArray = new Array();
		this.koreanArray = new Array();
		this.asset = (TextAsset)Resources.Load("uiData");
		yield return this.asset;
		this.doc = new XmlDocument();
		this.doc.LoadXml(this.asset.text);
		this.nodes = this.doc.SelectNodes("data/record");
		foreach (XmlNode node in this.nodes)
		{
			this.codeNameArray.Add(node.SelectSingleNode("codename").InnerText);
			this.englishArray.Add(node.SelectSingleNode("english").InnerText);
			this.koreanArray.Add(node.SelectSingleNode("korean").InnerText);
		}
	}

	public virtual string StringValue(string codeName)
	{
		string stringValue = null;
		// This is a linear scan over the codenames. With duplicate codenames, the first match
		// wins. An unknown codename leaves stringValue null, and SetString passes that null
		// through.
		int max = this.codeNameArray.length - 1;
		for (int i = 0; i <= max; i++)
		{
			if (codeName == this.codeNameArray[i].ToString())
			{
				string tempString = this.userData.Language();
				if (tempString == "english")
				{
					stringValue = this.englishArray[i].ToString();
				}
				else if (tempString == "korean")
				{
					stringValue = this.koreanArray[i].ToString();
				}
				break;
			}
		}
		stringValue = SetString(stringValue);
		return stringValue;
	}

	/// <summary>
	/// Turns each "\n" written in the data's text into a line break; null stays null.
	/// </summary>
	public virtual string SetString(string text)
	{
		if (text == null)
		{
			return null;
		}
		// The pattern is the two characters backslash and n, as typed in the XML. For example,
		// Hello\nWorld becomes two lines.
		return text.Replace("\\n", "\n");
	}
}
