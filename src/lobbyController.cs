/*
 * Runs the lobby scene. Start gathers shared components, fills the item bar, badges and localized
 * labels, places a transition screen and possibly the tutorial, and sets up the remove-ad button.
 * Focus changes arrive through SetFocusedThemeId or BtnStageFocus, which recompute isPlayAble
 * before refreshing the start button and score labels. Buttons hand scene loads to
 * fxBtns.TouchToLoadLevel with the blackScreen prefab. Google Play, ads and purchases are reached
 * through SendMessage by method name.
 */
using UnityEngine;
 using System.Linq;
 using Boo.Lang.Runtime;
 using System;
 using UnityEngine.UI;
 [System.Serializable]
 public class lobbyController : MonoBehaviour
 {
     private xmlReader xmlReader;
     private GameObject googlePlay;
     private ads ads;
     private sound sound;
     private gameConfig gameConfig;
     private userData userData;
     private gameData gameData;
     private scrollRect scrollRect;
     private itemPointExpProgressBar itemPointExpProgressBar;
     private prefs prefs;
     /// <summary>
     /// Set by CheckPlayAble or SetIsPlayAble. It decides both the start button sprite and whether
     /// BtnStart does anything.
     /// </summary>
     private bool isPlayAble;
     public Sprite itemPointBgSprite;
     public Sprite itemPointBgSpriteDisable;
     public GameObject badgeGalleryNew;
     public Sprite btnStartSpriteAble;
     public Sprite btnStartSpriteDisable;
     public GameObject blackScreen;
     public GameObject tutorialPrefab;
     public Sprite btnSpritePay;
     public Sprite btnSprite47;
     public GameObject windowRecommandPrefab;
     public virtual void Start()
     {
         this.prefs = GameObject.Find(("_var" as string)).GetComponent<prefs>();
         this.xmlReader = GameObject.Find(("_var" as string)).GetComponent<xmlReader>();
         this.ads = GameObject.Find(("_ads" as string)).GetComponent<ads>();
         this.sound = GameObject.Find(("_sound" as string)).GetComponent<sound>();
         this.gameConfig = GameObject.Find(("_var" as string)).GetComponent<gameConfig>();
         this.userData = GameObject.Find(("_var" as string)).GetComponent<userData>();
         this.gameData = GameObject.Find(("_var" as string)).GetComponent<gameData>();
         // scrollRect and itemPointExpProgressBar must be components on this same GameObject.
         this.scrollRect = GetComponent<scrollRect>();
         this.itemPointExpProgressBar = GetComponent<itemPointExpProgressBar>();
         googlePlay = GameObject.Find(("_googlePlayService" as string));
         // SetUIItemBar also calls SetProgressBar, which relies on itemPointExpProgressBar's Awake
         // having fetched its references. Awake runs before Start, so that holds.
         SetUIItemBar();
         SetUIBtnBar();
         SetUIGalleryBadge();
         SetUILabelLanguage();
         print(String.Concat("gallery count : ", this.gameData.GalleryPictureCount()));
         // The instance is renamed "transition" so that BlackScreenOut can find it later by name.
         // Stand is called on it immediately.
         GameObject tmpObj1 = (GameObject)Instantiate(this.blackScreen, new Vector3(0, 0, 0), Quaternion.identity);
         tmpObj1.name = ("transition" as string);
         tmpObj1.GetComponent<blackScreen>().Stand();
         if (this.userData.IsTutorial())
         {
             ShowTutorial();
         }

         this.userData.PrintRecord();
         print(String.Concat("<color=red>OpenedThemeId : ", this.userData.OpenedThemeId(), "</color>"));
         // Runs last, after the other lobby UI has been set.
         HideRemoveAdBtn();
     }
     public virtual void HideRemoveAdBtn()
     {
         // A purchased remove-ad hides the button by moving it to (2000, 3000), outside the
         // visible layout, rather than deactivating it, so GameObject.Find can still locate it.
         // Save data is then written through prefs only if userData says it is not yet saved.
         if (this.userData.IsPurchasedRemoveAd() == true)
         {
             GameObject tmpObj2 = null;
             tmpObj2 = GameObject.Find(("btnRemoveAd" as string));
             Int32 tmpfloat5 = 0;
             Vector3 tmp5 = tmpObj2.GetComponent<RectTransform>().localPosition;
             tmpfloat5 = 2000;
             float tmp6 = tmpfloat5;
             tmp5.x = tmp6;
             tmpObj2.GetComponent<RectTransform>().localPosition = tmp5;
             Int32 tmpfloat6 = 0;
             Vector3 tmp7 = tmpObj2.GetComponent<RectTransform>().localPosition;
             tmpfloat6 = 3000;
             float tmp8 = tmpfloat6;
             tmp7.y = tmp8;
             tmpObj2.GetComponent<RectTransform>().localPosition = tmp7;
             if (!this.userData.IsSavedData())
             {
                 this.prefs.SetSaveData();
             }
         }
     }
     /// <summary>
     /// Counterpart of HideRemoveAdBtn: returns the button to (274, 170) when the remove-ad has not
     /// been purchased.
     /// </summary>
     public virtual void ShowRemoveAdBtn()
     {
         if (!this.userData.IsPurchasedRemoveAd())
         {
             GameObject tmpObj5 = null;
             tmpObj5 = GameObject.Find(("btnRemoveAd" as string));
             Int32 tmpfloat11 = 0;
             Vector3 tmp15 = tmpObj5.GetComponent<RectTransform>().localPosition;
             tmpfloat11 = 274;
             float tmp16 = tmpfloat11;
             tmp15.x = tmp16;
             tmpObj5.GetComponent<RectTransform>().localPosition = tmp15;
             Int32 tmpfloat12 = 0;
             Vector3 tmp17 = tmpObj5.GetComponent<RectTransform>().localPosition;
             tmpfloat12 = 170;
             float tmp18 = tmpfloat12;
             tmp17.y = tmp18;
             tmpObj5.GetComponent<RectTransform>().localPosition = tmp17;
         }
     }
     public virtual void BlackScreenOut()
     {
         StartCoroutine(GameObject.Find(("transition" as string)).GetComponent<blackScreen>().In());
     }
     public virtual void ShowTutorial()
     {
         GameObject tmpObj10 = (GameObject)Instantiate(tutorialPrefab, new Vector3(0, 0, 0), Quaternion.identity);
         tmpObj10.name = ("tutorial" as string);
     }
     public virtual void SetUILabelLanguage()
     {
         // Each label text comes from xmlReader by key, so the keys "point", "record" and
         // "totalScore" must exist in its data.
         GameObject.FindWithTag(("txtItemPoint" as string)).GetComponent<Text>().text = this.xmlReader.StringValue(("point" as string));
         GameObject.Find(("txtRecord" as string)).GetComponent<Text>().text = this.xmlReader.StringValue(("record" as string));
         GameObject.Find(("txtTotalScore" as string)).GetComponent<Text>().text = this.xmlReader.StringValue(("totalScore" as string));
     }
     public virtual void SetBG(Int32 themeId)
     {
         // The same Resources sprite, "bgs/bg_1", is loaded for every themeId.
         Sprite bgSprite = (Sprite)Resources.Load(("bgs/bg_1" as string), typeof(Sprite));
         GameObject.FindWithTag(("lobbyBg" as string)).GetComponent<Image>().sprite = bgSprite;
     }
     public virtual void SetUIItemBar()
     {
         Text uiLabelItemPointCount = GameObject.FindWithTag(("uiLabelItemPointCount" as string)).GetComponent<Text>();
         uiLabelItemPointCount.text = String.Concat("", this.userData.ItemPointCount());
         // Zero or fewer points colours both the caption and the count red; otherwise both are
         // dark grey at 0.3.
         if (this.userData.ItemPointCount() <= 0)
         {
             GameObject.FindWithTag(("txtItemPoint" as string)).GetComponent<Text>().color = new Vector4(1, 0, 0, 1);
             GameObject.FindWithTag(("uiLabelItemPointCount" as string)).GetComponent<Text>().color = new Vector4(1, 0, 0, 1);
         }
         else
         {
             GameObject.FindWithTag(("txtItemPoint" as string)).GetComponent<Text>().color = new Vector4(0.3f, 0.3f, 0.3f, 1);
             GameObject.FindWithTag(("uiLabelItemPointCount" as string)).GetComponent<Text>().color = new Vector4(0.3f, 0.3f, 0.3f, 1);
         }
         this.itemPointExpProgressBar.SetProgressBar();
     }
     public virtual void SetUIBtnBar()
     {
         GameObject uiLabelBtnBadgeGallery = GameObject.FindWithTag(("badgeNew" as string));
         if (this.userData.IsNewGallery())
         {
             uiLabelBtnBadgeGallery.SetActive(true);
         }
         else
         {
             uiLabelBtnBadgeGallery.SetActive(false);
         }
     }
     public virtual void SetUIScore()
     {
         Text uiLabelRecord = GameObject.FindWithTag(("uiLabelRecord" as string)).GetComponent<Text>();
         Text uiLabelTotalScore = GameObject.FindWithTag(("uiLabelTotalScore" as string)).GetComponent<Text>();
         // The record is looked up by the focused theme and that theme's focused stage. It is
         // fetched twice, once for the label and once for the log line.
         uiLabelRecord.text = String.Concat("", this.userData.Record(this.scrollRect.FocusedThemeId(), this.userData.FocusStageId(this.scrollRect.FocusedThemeId())));
         print(String.Concat("///////// record : ", this.userData.Record(this.scrollRect.FocusedThemeId(), this.userData.FocusStageId(this.scrollRect.FocusedThemeId()))));
         uiLabelTotalScore.text = String.Concat("", this.userData.TotalScore());
         print(String.Concat("///////// totla score : ", this.userData.TotalScore()));
     }
     /// <summary>
     /// Called when the focused theme changes. CheckPlayAble must precede SetBtnStart, because the
     /// sprite is chosen from isPlayAble.
     /// </summary>
     public virtual void SetFocusedThemeId(Int32 themeId)
     {
         SetBG(themeId);
         CheckPlayAble();
         SetUIScore();
         SetBtnStart();
     }
     public virtual void CheckPlayAble()
     {
         Int32 tmpThemeId = this.scrollRect.FocusedThemeId();
         // The stage is playable only when the focused theme is at or below the opened theme and
         // its focused stage is at or below that theme's opened stage. With opened theme 2 and
         // theme 2's opened stage 3, focusing theme 2 stage 3 gives true, stage 4 gives false, and
         // theme 3 gives false for any stage.
         if (tmpThemeId <= this.userData.OpenedThemeId())
         {
             if (this.userData.FocusStageId(tmpThemeId) <= this.userData.OpenedStageId(tmpThemeId))
             {
                 isPlayAble = true;
             }
             else
             {
                 isPlayAble = false;
             }
         }
         else
         {
             isPlayAble = false;
         }
     }
     public virtual void SetUIGalleryBadge()
     {
         if (this.userData.IsNewGallery())
         {
             badgeGalleryNew.SetActive(true);
         }
         else
         {
             badgeGalleryNew.SetActive(false);
         }
     }
     public virtual void SetIsPlayAble(bool boolValue)
     {
         isPlayAble = boolValue;
     }
     public virtual void SetBtnStart()
     {
         bool tmpswitch22 = false;
         tmpswitch22 = isPlayAble;
         if (tmpswitch22 == true)
         {
             GameObject.Find(("btnStart" as string)).GetComponent<Image>().sprite = btnStartSpriteAble;
         }
         else
         {
             if (tmpswitch22 == false)
             {
                 GameObject.Find(("btnStart" as string)).GetComponent<Image>().sprite = btnStartSpriteDisable;
             }
         }
     }
     public virtual void BtnStart()
     {
         // A press while the stage is not playable is ignored, with no sound or feedback.
         if (isPlayAble == true)
         {
             this.sound.StopBgm();
             // The theme and stage are stored in gameData before the load starts, so the next
             // scene can read which stage to play.
             this.gameData.SetPresentThemeId(this.scrollRect.FocusedThemeId());
             this.gameData.SetPresentStageId(this.userData.FocusStageId(this.scrollRect.FocusedThemeId()));
             StartCoroutine(GameObject.Find(("btnStart" as string)).GetComponent<fxBtns>().TouchToLoadLevel(("03_ingame" as string), this.blackScreen));
         }
     }
     public virtual void BtnGallery()
     {
         // Opening the gallery clears the new-gallery flag and records the lobby as the scene to
         // return to.
         this.userData.SetIsNewGallery(false);
         this.gameData.SetPreviousScene(("02_lobby" as string));
         StartCoroutine(GameObject.Find(("btnGallery" as string)).GetComponent<fxBtns>().TouchToLoadLevel(("07_gallery" as string), this.blackScreen));
     }
     public virtual void BtnAchievement()
     {
         this.sound.PlaySfxBtnClick();
         // SendMessage calls a method named "ShowAchievement" on the components of that object.
         // Unity logs an error if no receiver has it.
         googlePlay.SendMessage(("ShowAchievement" as string));
     }
     public virtual void BtnRank()
     {
         this.sound.PlaySfxBtnClick();
         googlePlay.SendMessage(("ShowLeaderboard" as string));
     }
     public virtual void BtnAd()
     {
         this.ads.SendMessage(("ShowRewardedAd" as string));
     }
     public virtual void SetUIBtnStage(Int32 themeId, Int32 stageId)
     {
         // Builds paths such as "contentItem2/stagePoints/stageFocus" for the marker and
         // "contentItem2/stagePoints/stagePoint3" for the target. The marker then takes the
         // target's world position.
         GameObject uiBtnStageFocus = GameObject.Find((((("contentItem" as string) + themeId) + "/stagePoints/" as string) + "stageFocus"));
         String tmpObj19 = null;
         tmpObj19 = ((("stagePoint" as string) + stageId) as string);
         // Stores the focus before moving the marker. BtnStageFocus has already stored the same
         // value, so the repeat changes nothing.
         this.userData.SetFocusStageId(themeId, stageId);
         uiBtnStageFocus.transform.position = GameObject.Find((((("contentItem" as string) + themeId) + "/stagePoints/" as string) + (tmpObj19 as string))).transform.position;
         print((((((">>>>>>>>>>>>>>>> btn theme focus : " as string) + themeId) + "  stage focus : " as string)) + stageId));
     }
     public virtual void BtnStageFocus(Int32 themeId, Int32 stageId)
     {
         this.userData.SetFocusStageId(themeId, stageId);
         SetUIBtnStage(themeId, stageId);
         // Refreshes the stage label from the stored focus, then recomputes playability before
         // redrawing the start button and scores.
         this.scrollRect.SetStageUILabel(themeId, this.userData.FocusStageId(themeId));
         CheckPlayAble();
         SetBtnStart();
         SetUIScore();
     }
     public virtual void BtnStageFocusBasic()
     {
         // Reapplies the stored focus stage of the currently focused theme without changing it,
         // then refreshes the same UI as BtnStageFocus.
         SetUIBtnStage(this.scrollRect.FocusedThemeId(), this.userData.FocusStageId(this.scrollRect.FocusedThemeId()));
         CheckPlayAble();
         SetBtnStart();
         SetUIScore();
     }
     public virtual void BtnSetting()
     {
         StartCoroutine(GameObject.Find(("btnSetting" as string)).GetComponent<fxBtns>().TouchToLoadLevel(("05_setting" as string), this.blackScreen));
     }
     public virtual void GetADReward()
     {
         // Adds the configured reward to the current count and redraws the bar: 3 points plus a
         // reward of 5 gives 8.
         this.userData.SetItemPointCount(this.userData.ItemPointCount() + this.gameConfig.AdRewardValue());
         SetUIItemBar();
     }
     public virtual void BtnFacebook()
     {
         Application.OpenURL(this.gameConfig.UrlFacebook());
         this.sound.PlaySfxBtnClick();
     }
     public virtual void BtnGetPoint()
     {
         print((">>> btn get point" as string));
         GameObject winRecommand = (GameObject)Instantiate(windowRecommandPrefab, new Vector3(0, 0, 0), Quaternion.identity);
         // SetParent keeps the world transform by default, so the scale is reset to 1 and the
         // window is moved to the canvas centre afterwards.
         winRecommand.GetComponent<RectTransform>().SetParent(GameObject.Find(("Canvas" as string)).GetComponent<RectTransform>());
         winRecommand.transform.localScale = new Vector3(1, 1, 1);
         winRecommand.transform.position = GameObject.Find(("Canvas" as string)).transform.position;
     }
     public virtual void BtnRemoveAd()
     {
         // The purchase request goes by SendMessage to "_var" with the product id string
         // "productId1" as its argument.
         GameObject.Find(("_var" as string)).SendMessage(("BuyNonConsumable" as string), ("productId1" as string));
     }
 }
