/*
 * Builds a horizontal gallery strip with one 720-unit slot per theme, and snaps the content to the
 * nearest slot when the user lets go. Start caches shared components. InitScrollRect is a
 * coroutine started elsewhere: it sizes the content box, instantiates one item per picture, and
 * requests a snap to slot 0. Update watches for a touch or Fire1 release and waits until the fling
 * slows. It then asks FocusThemeId for the nearest allowed slot and passes it to Revision, which
 * sets a target that later frames ease toward. The Increase and Decrease methods step that slot by
 * one and snap again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class scrollRectPicture : MonoBehaviour
{
	private xmlReader xmlReader;
	private gameData gameData;
	private userData userData;
	private galleryController galleryController;
	private GameObject contentBox;
	/// <summary>
	/// Index of the slot the content settles on. FocusThemeId sets it, the Increase and Decrease
	/// methods step it, and FocusedThemeNum reads it back 1-based.
	/// </summary>
	private int focusThemeId;
	/// <summary>
	/// Set when a touch ends or Fire1 is released; Update then waits for the fling to slow before
	/// snapping.
	/// </summary>
	private bool isAlign;
	/// <summary>
	/// While isRevision is true, Update eases the content's local x toward revisionPurposeValue.
	/// </summary>
	private bool isRevision;
	private int revisionPurposeValue;
	private float revisionValue;
	/// <summary>
	/// False while a snap is in progress; other components read it through IsReady.
	/// </summary>
	private bool isReady;
	/// <summary>
	/// Gates all of Update and stays false until InitScrollRect has built the contents.
	/// </summary>
	private bool isScroll;
	public GameObject contentPrefab;
	/// <summary>
	/// Label objects recorded by SetThemeUILabel, hidden after building and returned by
	/// PictureInformationsArray.
	/// </summary>
	private UnityScript.Lang.Array pictureInformationsArray;
	
	public scrollRectPicture()
	{
	}

	public virtual void Start ()
	{
		// xmlReader, gameData and userData all live on the object named _var; InitScrollRect
		// depends on them being cached here first.
		this.xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
		this.contentBox = GameObject.FindWithTag("scrollContent");
		this.gameData = GameObject.Find("_var").GetComponent<gameData>();
		this.userData = GameObject.Find("_var").GetComponent<userData>();
		this.pictureInformationsArray = new UnityScript.Lang.Array();
		this.isAlign = false;
		this.isRevision = false;
		this.isScroll = false;
	}

	public virtual IEnumerator InitScrollRect()
	{
		// The short wait lets Start and the scene finish before the strip is built. The box is
		// sized before items are added, and the final Revision(0) starts the content at x = 0.
		yield return new WaitForSeconds(0.1f);
		this.SetContentBoxSize();
		this.SetContents();
		this.isReady = true;
		this.isScroll = true;
		this.Revision(0);
	}

	public virtual void  Update ()
	{
		if (this.isScroll)
		{
			// Any finger on screen cancels a pending snap and any easing in progress, so a drag is
			// not fought. The frame the touch ends re-arms alignment.
			if (Input.touchCount >= 1)
			{
				this.isAlign = false;
				this.isRevision = false;
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					this.isAlign = true;
				}
			}
			// The Fire1 button mirrors the touch rule: a press cancels, a release re-arms.
			if (Input.GetButtonDown("Fire1"))
			{
				this.isAlign = false;
				this.isRevision = false;
			}
			else 
			{
				if (Input.GetButtonUp("Fire1"))
				{
					this.isAlign = true;
				}
			}

			
			// Snap only once horizontal velocity is between -100 and 100. Until then isAlign stays
			// set and the test repeats each frame. The leftover x velocity is zeroed so inertia
			// does not carry the content past the chosen target.
			if (this.isAlign && Input.touchCount <= 0)
			{
				if (!(GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity.x > 100))
				{
					if (!(GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity.x < -100))
					{
						Vector2 velocityValue = GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity;
						velocityValue.x = 0;
						GameObject.FindWithTag("scrollRect").GetComponent<ScrollRect>().velocity = velocityValue;
						this.isAlign = false;
						this.Revision(this.FocusThemeId());
					}
				}
			}
			if (this.isRevision && Input.touchCount <= 0)
			{
				// Each frame moves a fifth of the remaining distance, so the approach slows
				// geometrically. For example, from x = -600 toward -720 the first step is -24,
				// landing at -624.
				this.revisionValue = (float)(this.revisionPurposeValue - ((Transform)this.contentBox.GetComponent<RectTransform>()).localPosition.x)/5;
				float positionX = ((Transform)this.contentBox.GetComponent<RectTransform>()).localPosition.x + this.revisionValue;
				Vector3 contentPosition = ((Transform)this.contentBox.GetComponent<RectTransform>()).localPosition;
				contentPosition.x = positionX;
				((Transform)this.contentBox.GetComponent<RectTransform>()).localPosition = contentPosition;
				// Once a step is within 0.05 units, x is set exactly to the target, easing stops
				// and the strip is marked ready again.
				if (!(this.revisionValue > 0.05f) && !(this.revisionValue < -0.05f))
				{
					int purposeX = this.revisionPurposeValue;
					Vector3 purposePosition = ((Transform)this.contentBox.GetComponent<RectTransform>()).localPosition;
					purposePosition.x = purposeX;
					((Transform)this.contentBox.GetComponent<RectTransform>()).localPosition = purposePosition;
					this.isRevision = false;
					this.isReady = true;
				}
			}
		}
	}

	/// <summary>
	/// Starts a snap; the movement itself happens in Update. The target is the slot index times
	/// -720, so slot 2 gives -1440, because the content shifts left to show later slots.
	/// </summary>
	public virtual void Revision (int focusThemeId)
	{
		this.isReady = false;
		this.revisionPurposeValue = focusThemeId * -720;
		print(((">>>>> revision purpose value : ")+(((object)this.revisionPurposeValue))));
		print(((">>>>> focus id : ")+(((object)focusThemeId))));
		this.isRevision = true;
	}

	/// <summary>
	/// Picks the slot nearest the current scroll position. With x = -1100, -x is 1100 and 1100 %
	/// 720 = 380, which exceeds 360, so weight is 1. The integer part of 1100/720 is 1, giving slot
	/// 2. The result is then capped at OpenedThemeId()-1, or at OpenedThemeId() once everything is
	/// cleared, which is the same bound SetContents builds up to.
	/// </summary>
	public virtual int FocusThemeId ()
	{
		RectTransform contentRectTransform = this.contentBox.GetComponent<RectTransform>();
		int weight;
		weight = default(int);
		if (!(((Transform)contentRectTransform).localPosition.x* -1%720 <= 360))
		{
			weight = 1;
		}
		else
		{
			weight = 0;
		}
		this.focusThemeId = UnityBuiltins.parseInt(((Transform)contentRectTransform).localPosition.x* -1/720)+ weight;
		
		if (!this.userData.IsAllClear())
		{
			if (this.focusThemeId > this.userData.OpenedThemeId()-1) this.focusThemeId = this.userData.OpenedThemeId()-1;
		}
		else
		{
			if (this.focusThemeId > this.userData.OpenedThemeId()) this.focusThemeId = this.userData.OpenedThemeId();
		}
		
		print(("focus theme Id weight : ")+(((object)weight)));
		print(("openedThemeId : ")+(((object)this.userData.OpenedThemeId())));
		print(("focusThemeId : ")+(((object)this.focusThemeId)));
		return this.focusThemeId;
	}

	public virtual void IncreaseFocusThemeId ()
	{
		print("///////// touched next");
		// The index stops at GalleryPictureCount()-1. Revision still runs at the end so the
		// content re-snaps to the current slot.
		if (this.focusThemeId <= this.gameData.GalleryPictureCount()- 2)
		{
			this.focusThemeId++;
		}
		this.Revision(this.focusThemeId);
	}

	public virtual void DecreaseFocusThemeId ()
	{
		// The index stops at 0, then the content re-snaps.
		if (this.focusThemeId >= 1)
		{
			this.focusThemeId--;
		}
		this.Revision(this.focusThemeId);
	}

	public virtual void SetContentBoxSize ()
	{
		int contentBoxWidth;
		contentBoxWidth = default(int);
		// One 720-unit slot per gallery picture plus a 170 margin on each side; 3 pictures give
		// 170 + 2160 + 170 = 2500. The height delta stays 0.
		contentBoxWidth = 170 + this.gameData.GalleryPictureCount() * 720 + 170;
		RectTransform contentBoxRectTransform = this.contentBox.GetComponent<RectTransform>();
		contentBoxRectTransform.sizeDelta = new Vector2(((float)contentBoxWidth), ((float)0));
		print(("// content box width : ")+(((object)contentBoxWidth)));
	}

	/// <summary>
	/// Builds items for themes 0 through themeMax, each parented under the scrollContent object
	/// with its scale reset to 1. Each is placed at x = 500 + 720 × themeId and y = -400, so theme
	/// 1 sits at 1220. Items are named contentItem&lt;theme+1&gt;_&lt;picture+1&gt;. SetThemeSprite
	/// and SetThemeUILabel look items up by that name, so the renaming must come before those
	/// calls.
	/// </summary>
	public virtual void SetContents ()
	{
		int startX = 500;
		int picCount = this.gameData.GalleryPictureCount();
		int themeMax;
		themeMax = default(int);
		if (!this.userData.IsAllClear())
		{
			themeMax = ((userData.OpenedThemeId()- 1));
		}
		else
		{
			themeMax = ((userData.OpenedThemeId()));
		}
		print(("userData.OpenedThemeCount : ")+(((object)this.userData.OpenedThemeId())));
		for (int themeId = 0; themeId <= themeMax; themeId++)
		{
			for (int galleryCount = 0; galleryCount <= this.xmlReader.GalleryPictureCount(themeId)-1; galleryCount++)
			{
				GameObject contentItem = UnityEngine.Object.Instantiate<GameObject>(this.contentPrefab, new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.identity);
				RectTransform contentItemRectTransform;
				contentItemRectTransform = contentItem.GetComponent<RectTransform>();
				((Transform)contentItemRectTransform).SetParent(((Transform)GameObject.FindWithTag("scrollContent").GetComponent<RectTransform>()));
				contentItem.transform.localScale = new Vector3(((float)1), ((float)1), ((float)1));
				int positionX = startX + 720 * themeId;
				Vector3 itemPosition = ((Transform)contentItemRectTransform).localPosition;
				itemPosition.x = positionX;
				((Transform)contentItemRectTransform).localPosition = itemPosition;
				itemPosition = ((Transform)contentItemRectTransform).localPosition;
				itemPosition.y = -400;
				((Transform)contentItemRectTransform).localPosition = itemPosition;
				float positionZ = ((Transform)GameObject.FindWithTag("scrollContent").GetComponent<RectTransform>()).position.z;
				itemPosition = ((Transform)contentItemRectTransform).localPosition;
				itemPosition.z = positionZ;
				((Transform)contentItemRectTransform).localPosition = itemPosition;
				contentItem.name = ((((("contentItem")+(((object)(themeId+ 1))))+ ("_"))+(((object)(galleryCount+ 1)))));
				this.SetThemeSprite(themeId, galleryCount+ 1);
				this.SetThemeUILabel(themeId, galleryCount+ 1);
			}
		}
		// Labels are hidden only after every item has recorded its own.
		this.SetPictureInformationHide();
	}

	/// <summary>
	/// Loads pictures/picture&lt;theme+1&gt;_&lt;n&gt; from Resources and shows it at native size;
	/// themes above OpenedThemeId() keep the prefab's image.
	/// </summary>
	public virtual void SetThemeSprite (int themeId, int picCount)
	{
		int openThemeId = this.userData.OpenedThemeId();
		
		if (themeId <= openThemeId)
		{
			Sprite sprite = (Sprite)Resources.Load("pictures/picture"+ ((themeId+ 1))+ "_"+ (picCount), typeof(Sprite));
			GameObject.Find("contentItem"+ ((themeId+ 1))+ "_"+ (picCount)).GetComponent<Image>().sprite = sprite;
			GameObject.Find("contentItem"+ ((themeId+ 1))+ "_"+ (picCount)).GetComponent<Image>().SetNativeSize();
		}
	}

	/// <summary>
	/// Fills the item's info label with its theme's gallery text, so every picture of a theme gets
	/// the same text, and records the label for later hiding.
	/// </summary>
	public virtual void SetThemeUILabel (int themeId, int picCount)
	{
		print("====================");
		GameObject.Find("contentItem"+ ((themeId+ 1))+ "_"+ (picCount)+ "/uiLabelPictureInfomation").GetComponent<Text>().text = this.xmlReader.GalleryString(themeId);
		this.pictureInformationsArray.Add(GameObject.Find("contentItem"+ ((themeId+ 1))+ "_"+ (picCount)+ "/uiLabelPictureInfomation"));
	}

	/// <summary>
	/// Entries are coerced to GameObject because the UnityScript Array holds untyped objects.
	/// </summary>
	public virtual void SetPictureInformationHide ()
	{
		GameObject itemValue = null;
		for (int i = 0; i<= this.pictureInformationsArray.length-1; i++)
		{
			object item = this.pictureInformationsArray[i];
			if (!(item is GameObject)) item = RuntimeServices.Coerce(item, typeof(GameObject));
			itemValue = ((GameObject)item);
			itemValue.SetActive(false);
		}
	}

	public virtual UnityScript.Lang.Array PictureInformationsArray ()
	{
		return this.pictureInformationsArray;
	}

	public virtual bool IsReady ()
	{
		return this.isReady;
	}

	public virtual int FocusedThemeNum ()
	{
		return this.focusThemeId+ 1;
	}

	public virtual void Main ()
	{
	}
}
