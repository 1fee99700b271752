/*
 * Keeps the player's progress and settings in memory and mirrors changes into the prefs component
 * on the same GameObject, which survives scene loads. Start picks one of two paths from a saved
 * flag: LoadUserData reads every key back, while InitUserData writes first-run defaults and then
 * sets that flag. After either path, getters return the fields, and most setters update a field
 * and write its key at once, so stored data follows each call. Stage records form a nested Array
 * with one inner Array of scores per opened theme, each saved under a key built from the theme
 * index.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

[Serializable] public class userData : MonoBehaviour {

	/// <summary>
	/// Taken from sibling components in Start; every load, save and achievement call goes through
	/// them, so methods that use them throw a NullReferenceException if called before Start has
	/// run.
	/// </summary>
	prefs prefs;
	gameConfig gameConfig;
	achievementManager achievementManager;

	userData er;

	/// <summary>
	/// One inner Array per theme, indexed by theme id; each inner entry is that stage's record, and
	/// an inner Array's length minus one is the highest opened stage.
	/// </summary>
	private Array themeRecordArray;
	/// <summary>
	/// Focused stage id per theme, indexed by theme id; SetFocusStageId grows it only by appending
	/// at its end.
	/// </summary>
	private Array focusArray;

	private int itemPointExp;
	private int itemPointCount;
	private bool isNewGallery;
	private string language;

	private bool isBGM;
	private bool isSFX;
	private bool isTutorial;

	private bool isReviewed;
	private bool isGameDownload;

	private int appActionCount;

	private int openedThemeId;

	private bool isAllClear;

	private int galleryPictureCount;

	/// <summary>
	/// Achievement flags stored as the strings "true" and "false", one per achievement id;
	/// InitUserData creates 28 of them (ids 0 to 27).
	/// </summary>
	private Array isAchievementArray;
	private Array achievementArray;

	private int paintTouchCount;

	private bool isSavedGame1st = false;
	private bool isPurchasedRemoveAd = false;

	private bool isSavedData = false;

	/// <summary>
	/// Keeps this object alive across scene changes, so the state loaded in Start stays available
	/// to windows in later scenes.
	/// </summary>
	public virtual void Awake () { DontDestroyOnLoad (gameObject); }				

	public virtual void Start () {	

		bool boolTrue = true;

		this.prefs = this.GetComponent<prefs>();
		this.gameConfig = this.GetComponent<gameConfig>();
		this.achievementManager = this.GetComponent<achievementManager>(); 

		// The isSaved key is written only at the end of InitUserData, so the first launch
		// initialises and every later launch loads.
		if (this.prefs.GetBool ("isSaved") == boolTrue) { this.LoadUserData(); }
		else { this.InitUserData(); }						
	}

	public virtual void LoadUserData () {

		bool boolTrue = true;

		openedThemeId = this.prefs.GetInt ("openedThemeId");

		isTutorial = this.prefs.GetBool ("isTutorial");

		isReviewed = this.prefs.GetBool ("isReviewed");

		appActionCount = this.prefs.GetInt ("appActionCount");

		Array partOfArray = null;

		isAchievementArray = new Array ();
		isAchievementArray = this.prefs.GetArray("isAchievementArray");

		themeRecordArray = new Array ();
		focusArray = new Array();

		// Reads one record key per theme from 0 up to openedThemeId inclusive, which matches
		// SetRecord raising openedThemeId each time it appends a theme. With openedThemeId 2, the
		// keys for themes 0, 1 and 2 are read.
		for ( var i = 0;  i <= openedThemeId; ++i ) {			

			partOfArray = new Array ();
			partOfArray = this.prefs.GetArray ("themeId" + i + "RecordArray" );

			themeRecordArray.Add (partOfArray);
		}

		focusArray = this.prefs.GetArray("focusArray");
		print(">>>>> theme record array : "+ themeRecordArray);

		this.paintTouchCount = this.prefs.GetInt("paintTouchCount");

		this.language = this.prefs.GetString ("language");

		this.isBGM = this.prefs.GetBool ("isBGM");
		this.isSFX = this.prefs.GetBool ("isSFX");

		this.itemPointCount = this.prefs.GetInt ("itemPointCount");
		this.itemPointExp = this.prefs.GetInt ("itemPointExp");

		this.isNewGallery = this.prefs.GetBool("isNewGallery");

		this.galleryPictureCount = this.prefs.GetInt ("galleryPictureCount");

		this.isAllClear = this.prefs.GetBool ("isAllClear");

		this.isGameDownload = this.prefs.GetBool ("isGameDownload");

		print ("//////// DATA LOAD /////////////////////////");
		print (">> language : " + this.language);
		print (">> isBGM : " + this.isBGM);
		print (">> isSFX : " + this.isSFX);
		print (">> openedThemeId : " + this.openedThemeId);
		print (">> galleryPictureCount : " + this.galleryPictureCount);
		print (">> itemPointCount : " + this.itemPointCount);
		print (">> itemPointExp : " + this.itemPointExp);
		print (">> isNewGallery : " + this.isNewGallery);
		print (">> isAllClear : " + this.isAllClear);
		print ("//////// DATA LOAD /////////////////////////");

		// When the isSavedGame1st key is not yet true, the purchase and save flags get their
		// defaults and are written, so the next load takes the first branch.
		if (this.prefs.GetBool ("isSavedGame1st") == boolTrue) {
			isSavedGame1st = this.prefs.GetBool ("isSavedGame1st");
			isPurchasedRemoveAd = this.prefs.GetBool ("isPurchasedRemoveAd");
			isSavedData = this.prefs.GetBool ("isSavedData");
			print ("----------------------------------");
		} 
		else {
			isSavedGame1st = true;
			isPurchasedRemoveAd = false;
			isSavedData = false;

			this.prefs.SetBool ("isSavedGame1st", isSavedGame1st);
			this.prefs.SetBool ("isPurchasedRemoveAd", isPurchasedRemoveAd);
			this.prefs.SetBool ("isSavedData", isSavedData);
			print ("----------------------------------");
		}

		print ("isSavedGame1st : " + isSavedGame1st );
		print ("isPurchasedRemoveAd : " + isPurchasedRemoveAd);
	}


	public virtual void InitUserData () {

		Array resultArray = new Array();

		isAchievementArray = new Array();
		// Seeds achievement ids 0 through 27 as not solved; IsAchievement and SetIsAchievement
		// index this list directly.
		for (var i = 0; i <= 27; ++ i ) { isAchievementArray.Add("false"); }
		this.prefs.SetArray ("isAchievementArray", isAchievementArray);

		// 업적 카운트

		paintTouchCount = 0;
		this.prefs.SetInt("paintTouchCount", paintTouchCount);

		appActionCount = 0;
		this.prefs.SetInt ("appActionCount", appActionCount);

		openedThemeId = 0; // first open 

		isTutorial = true;
		this.prefs.SetBool ("isTutorial", isTutorial);

		themeRecordArray = new Array();
		focusArray = new Array();

		language = gameConfig.DefaultLanguage();
		this.prefs.SetString ("language", language); // first language

		itemPointCount = this.gameConfig.ItemPointCountBasic();
		this.prefs.SetInt ("itemPointCount", itemPointCount);

		isBGM = true;
		this.prefs.SetBool ("isBGM", isBGM);

		isSFX = true;
		this.prefs.SetBool ("isSFX", isSFX);

		itemPointExp = 0;
		this.prefs.SetInt ("itemPointExp", itemPointExp);

		isNewGallery = false;
		this.prefs.SetBool ("isNewGallery", isNewGallery);

		galleryPictureCount = 0;
		this.prefs.SetInt ("galleryPictureCount", galleryPictureCount);

		isAllClear = false;
		this.prefs.SetBool ("isAllClear", isAllClear);

		isReviewed = false;
		this.prefs.SetBool ("isReviewed", isReviewed);

		isGameDownload = false;
		this.prefs.SetBool ("isGameDownload", isGameDownload);

		// Theme 0 starts with a single stage whose record is 0, and its focus stage is 0, so
		// OpenedStageId(0) returns 0 on a fresh save.
		resultArray.Add (0);

		themeRecordArray.Add(resultArray);
		focusArray.Add(0);

		this.prefs.SetArray("focusArray", this.focusArray );

		// Writes each theme's record list under its indexed key; on a fresh save that is only the
		// key for theme 0.
		for ( var it = 0;  it <= themeRecordArray.length - 1; ++it ) {
			this.prefs.SetArray ("themeId" + it + "RecordArray", (Array)themeRecordArray[it]);								
		}

		this.prefs.SetInt ("openedThemeId", openedThemeId);
		// Set after all defaults are written; Start reads this flag to choose loading over
		// initialising.
		this.prefs.SetBool ("isSaved", true);

		isSavedGame1st = true;
		this.prefs.SetBool ("isSavedGame1st", isSavedGame1st);

		isPurchasedRemoveAd = false;
		this.prefs.SetBool ("isPurchasedRemoveAd", isPurchasedRemoveAd);

		isSavedData = false;
		this.prefs.SetBool ("isSavedData", isSavedData);

	}

	public virtual bool IsSavedData () { return this.isSavedData; }
	/// <summary>
	/// Accepts only the exact strings "true" or "false"; any other text leaves the flag unchanged,
	/// but it is still logged and saved.
	/// </summary>
	public virtual void SetIsSavedData (string stringValue) { 
		
		if( stringValue == "true") { this.isSavedData = true; }
		else if( stringValue == "false") { this.isSavedData = false;  }

		// Needs a GameObject named CanvasDebug in the scene; Find returns null otherwise, and the
		// call throws before the flag is saved.
		GameObject.Find("CanvasDebug").SendMessage("Print", ">> SetIsSavedData : " + stringValue);

		this.prefs.SetBool ("isSavedData", this.isSavedData);	
	}

	public virtual bool IsPurchasedRemoveAd () { return this.isPurchasedRemoveAd; }
	public virtual void SetIsPurchasedRemoveAd (bool boolValue) { 
		this.isPurchasedRemoveAd = boolValue; 
		this.prefs.SetBool ("isPurchasedRemoveAd", this.isPurchasedRemoveAd);	
	}

	public virtual int PaintTouchCount () { return paintTouchCount; }
	public virtual void SetPaintTouchCount (int intValue) { 

		// The stored count is replaced only while the current count is at most 10, so once a value
		// above 10 is stored, later calls leave it alone. Achievements are still checked on every
		// call: 10 or more solves 27, otherwise 1 or more solves 26.
		if (paintTouchCount <= 10)
		{
			paintTouchCount = intValue; 
			this.prefs.SetInt("paintTouchCount", paintTouchCount);
		}

		if (paintTouchCount >= 10)
			{ achievementManager.SolveAchievement(27); }
		else if(paintTouchCount >= 1)
			{ achievementManager.SolveAchievement(26); }

	}

	public virtual void IncreaseAppActionCount () {  
		appActionCount ++; 
		// Caps the counter at 1001; once reached, further calls only rewrite the same value.
		if (appActionCount >= 1001) { appActionCount = 1001; }
		this.prefs.SetInt ("appActionCount", appActionCount);
	}

	/// <summary>
	/// idValue must be a valid index into the achievement list; the whole list is rewritten to
	/// prefs on each call.
	/// </summary>
	public virtual void SetIsAchievement(int idValue , bool boolValue) {

		var boolTrue = true;

		if(boolValue == boolTrue) { this.isAchievementArray[idValue] = "true"; }
		else { this.isAchievementArray[idValue] = "false"; }

		this.prefs.SetArray("isAchievementArray",isAchievementArray);

	}

	public virtual bool IsAchievement (int idValue) { 
		bool boolValue = false;

		print( "/////// idValue : " +  idValue );
		print( "/////// isAchievementArray : " + this.isAchievementArray[idValue].ToString() );

		// Any stored text other than "true" or "false" falls back to false.
		if( this.isAchievementArray[idValue].ToString() == "false") { boolValue = false; }
		else if( this.isAchievementArray[idValue].ToString() == "true") {  boolValue = true; }

		return boolValue;
	}

	public virtual int AppActionCount () {  return appActionCount; }
	/// <summary>
	/// Only changes the field; the prefs key is written by IncreaseAppActionCount.
	/// </summary>
	public virtual void SetAppActionCount (int countValue) { appActionCount= countValue; }

	public virtual bool IsReviewed () { return isReviewed;  }
	public virtual void SetIsReviewed (bool boolValue) {  isReviewed = boolValue; this.prefs.SetBool ("isReviewed", isReviewed); }

	public virtual bool IsTutorial () { return isTutorial;  }
	public virtual void SetIsTutorial (bool boolValue) { isTutorial = boolValue; this.prefs.SetBool ("isTutorial", isTutorial); }

	public virtual int FocusStageId (int themeId) {
		int intValue;

		print("############# "+focusArray );

		// Themes without a stored focus return 0; the entry is parsed through ToString, so it
		// works whether the element holds an int or its text.
		if( themeId <= focusArray.length - 1) { intValue = int.Parse(focusArray[themeId].ToString()); }
		else { intValue = 0; }

		return intValue;
	}

	public virtual void SetFocusStageId  (int themeId, int stageId) { 
		// Overwrites an existing theme's entry, appends when themeId is exactly the next index,
		// and otherwise stores nothing; the list is saved in every case. With 2 entries, themeId 2
		// appends and themeId 3 only logs.
		if(themeId <= focusArray.length - 1) { focusArray[themeId] = stageId; }
		else if(themeId == focusArray.length) { focusArray.Add(stageId); }
		else { print(">>>>>>>> error"); }
		this.prefs.SetArray("focusArray", focusArray );
	}
	

	public virtual int OpenedThemeId () {  return openedThemeId;  }
	/// <summary>
	/// SetRecord also calls this when it adds a theme, and LoadUserData relies on this value to
	/// know how many theme record keys to read.
	/// </summary>
	public virtual void SetOpenedThemeId (int intValue) { 
		openedThemeId = intValue;  
		this.prefs.SetInt ("openedThemeId", openedThemeId);
		print("<color=red>////////////////////////// openedThemeId : " + openedThemeId + "</color>");
	}

	public virtual string Language () { return language;  }
	public virtual void SetLanguage (string stringValue) {  language = stringValue; this.prefs.SetString ("language", language); }

	public virtual bool IsBGM () { return isBGM;  }
	public virtual void SetIsBGM (bool boolValue) { isBGM = boolValue; this.prefs.SetBool ("isBGM", isBGM); }

	public virtual bool IsSFX () { return isSFX;  }
	public virtual void SetIsSFX (bool boolValue) {  isSFX = boolValue; this.prefs.SetBool ("isSFX", isSFX); }



	public virtual UnityScript.Lang.Array ThemeArray() { return this.themeRecordArray; }

	public virtual int OpenedStageId(int themeId) {
		
		int intValue;

		// Returns the theme's last stage index, or 0 for a theme not yet in the records. A theme
		// holding [5, 3, 0] gives 2.
		if( themeId <= this.themeRecordArray.length - 1)
		{
			var resultArray = new Array();
			resultArray = (Array)this.themeRecordArray[themeId];
			intValue = resultArray.length - 1;
		}
		else {
			intValue = 0;
		}

		return intValue;
	}

	/// <summary>
	/// themeId must index an existing theme; unlike OpenedStageId, there is no range check here.
	/// </summary>
	public virtual UnityScript.Lang.Array RecordArray (int themeId) { 
		var resultArray = new Array();
		resultArray = (Array)this.themeRecordArray[themeId];
	return resultArray; }

	public virtual int Record(int themeId, int stageId) {
		int intValue;

		// Only themeId is range-checked; stageId must fall within that theme's list. Themes that
		// are not stored score 0.
		if( themeId <= this.themeRecordArray.length - 1)
		{
			var resultArray = new Array();
			resultArray = (Array)this.themeRecordArray[themeId];

			print("themeId : "+ themeId + "resultArray : " + resultArray);

			print("/////////// stageId : "+stageId);
			intValue = int.Parse(resultArray[stageId].ToString());
		}
		else {
			intValue = 0;
		}

		return intValue;
	}

	public virtual void PrintRecord() {

		for ( var it = 0; it <= themeRecordArray.length -1 ; ++it) {

			var resultArray = new Array();

			resultArray = (Array)themeRecordArray[it];
			print(">>>>>>>>>>>>>>> "+ it + " :: "+ resultArray);
		}

	}

	/// <summary>
	/// Sums every stage record of every theme; with themes [3, 2] and [1] the total is 6.
	/// </summary>
	public virtual int TotalScore () {
		var resultArray = new Array();
		int score = 0;

		for ( var it = 0; it <= themeRecordArray.length -1 ; ++it) {
			resultArray = (Array)themeRecordArray[it];

			for ( var inner = 0; inner <= resultArray.length - 1 ; ++inner) {
				score += int.Parse(resultArray[inner].ToString());
			}
		}

		return score;
	}

	public virtual int ItemPointCount () {  
		return itemPointCount; }
	public virtual void SetItemPointCount (int intValue) { 
		itemPointCount = intValue; 

		// Clamps to the configured maximum before saving, then solves at most one achievement per
		// call, the highest tier reached: 90 or more gives 25, 50 to 89 gives 24, 20 to 49 gives
		// 23.
		if(itemPointCount >= this.gameConfig.ItemPointCountMax())
		{ 
			itemPointCount = this.gameConfig.ItemPointCountMax();
		}

		this.prefs.SetInt ("itemPointCount", itemPointCount);	
		if(ItemPointCount() >= 90)
		{
			this.achievementManager.SolveAchievement(25); // joker
		}
		else if(ItemPointCount() >= 50)
		{
			this.achievementManager.SolveAchievement(24); // treasure box
		}
		else if(ItemPointCount() >= 20)
		{
			this.achievementManager.SolveAchievement(23); // iron box
		}

	}

	/// <summary>
	/// Returns true for themes or stages beyond what is opened, and for opened stages only when the
	/// stored record is above 0. With theme 0 holding [2, 0], stage 0 gives true, stage 1 false and
	/// stage 2 true.
	/// </summary>
	public virtual bool IsRecord (int themeId, int stageId) {
		bool boolValue;

		if( themeId <= this.themeRecordArray.length - 1)
		{
			if( stageId <= this.OpenedStageId(themeId))
			{ 
				if(this.Record(themeId, stageId) <= 0)
					{ boolValue = false; }
				else
					{ boolValue = true; }
			}
			else { boolValue = true; }
		}
		else { boolValue = true; }

		return boolValue;
	}

	public virtual void SetRecord(int themeId, int stageId, int recordValue) {

		print( "//////////////// set record\n");
		print( "theme id : "+ themeId + " stage id : " + stageId + " record value : " + recordValue + "\n");
		print( "//////////////// set record\n");

		var partOfArray = new Array();

		// A themeId past the end starts a new theme with a placeholder 0 at stage 0 and raises
		// openedThemeId by one, so the load loop reads one more key on the next launch.
		if(themeId <= this.themeRecordArray.length - 1)
		{
			partOfArray = (Array)this.themeRecordArray[themeId];
			print("_-----------------");
		}
		else
		{
			partOfArray.Add(0);
			themeRecordArray.Add(partOfArray);
			this.SetOpenedThemeId( this.OpenedThemeId() + 1 );
			print("_-----------------");
		}

		// An existing stage keeps the higher of its old and new records; a stage just past the end
		// is appended. With [0, 3], stage 1 with 2 keeps 3, and stage 2 with 5 gives [0, 3, 5].
		if(stageId <= partOfArray.length - 1)
		{ 
			if(recordValue <= int.Parse( partOfArray[stageId].ToString() ) )
			{ print("_-----------------"); }
			else
			{
				partOfArray[stageId] = recordValue;
				print("_-----------------");
			}
		}
		else
		{
			partOfArray.Add(recordValue);
			print("_-----------------");
		}

		themeRecordArray[themeId] = partOfArray;
		// Only this theme's key is rewritten, under the same name that LoadUserData reads.
		this.prefs.SetArray("themeId" + themeId + "RecordArray", (Array)this.themeRecordArray[themeId]);
		print("///////////////////// recordArray saved.");

		print("///////////////////// themeRecordArray : " + themeRecordArray[themeId] );
		print("///////////////////// " + partOfArray);

	}

	public virtual int ItemPointExp () {  return itemPointExp;  }
	public virtual void SetItemPointExp (int expValue) {  itemPointExp = expValue; this.prefs.SetInt ("itemPointExp", itemPointExp);   }

	public virtual void SetIsAllClear(bool boolValue) { 
		isAllClear = boolValue; 
		this.prefs.SetBool("isAllClear", isAllClear);
	}

	public virtual bool IsAllClear() { return this.isAllClear; }

	public virtual bool IsNewGallery () { 	  return isNewGallery;  }
	public virtual void  SetIsNewGallery(bool boolValue) { 
		isNewGallery = boolValue; 
		this.prefs.SetBool ("isNewGallery", isNewGallery);	
	}

	public virtual bool IsGameDownload () {  return isGameDownload;  }
	public virtual void SetIsGameDownload (bool boolValue) {  isGameDownload = boolValue; this.prefs.SetBool ("isGameDownload", isGameDownload);  }
}
