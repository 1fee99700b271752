/*
 * Sends an achievement unlock to the object named _googlePlayService at most once per achievement,
 * using the saved flags in userData to skip ones already recorded. Start looks up both objects and
 * fills a 28-entry list of ID strings. SolveAchievement(index) reads from that list, so it only
 * works after Start has run.
 */
using UnityEngine;
using UnityScript.Lang;

public class achievementManager : MonoBehaviour {
	private userData userData;
	private UnityScript.Lang.Array achievementArray;

	private GameObject googlePlayService;

	void Start () {
		userData = GameObject.Find ("_var").GetComponent<userData> ();
		googlePlayService = GameObject.Find ("_googlePlayService");

		SetAchievementString ();
	}

	/// <summary>
	/// The message goes out before the flag is saved. The index is zero-based: idValue 0 sends
	/// "ACHIEVEMENT_ID_01" and 27 sends "ACHIEVEMENT_ID_28".
	/// </summary>
	public void SolveAchievement(int idValue){
		if (!userData.IsAchievement (idValue)) {
			googlePlayService.SendMessage ("OpenAchievement", achievementArray [idValue].ToString ());
			userData.SetIsAchievement (idValue, true);
		} else
			print (">>> solved achievement already");
	}
	void SetAchievementString(){
		// The order of the Add calls defines the index mapping used by SolveAchievement, so
		// inserting or reordering an entry shifts every later index.
		achievementArray = new UnityScript.Lang.Array();
	
		achievementArray.Add("ACHIEVEMENT_ID_01");
		achievementArray.Add("ACHIEVEMENT_ID_02");
		achievementArray.Add("ACHIEVEMENT_ID_03");
		achievementArray.Add("ACHIEVEMENT_ID_04");
		achievementArray.Add("ACHIEVEMENT_ID_05");
		achievementArray.Add("ACHIEVEMENT_ID_06");
		achievementArray.Add("ACHIEVEMENT_ID_07");
		achievementArray.Add("ACHIEVEMENT_ID_08");
		achievementArray.Add("ACHIEVEMENT_ID_09");
		achievementArray.Add("ACHIEVEMENT_ID_10");
		achievementArray.Add("ACHIEVEMENT_ID_11");
		achievementArray.Add("ACHIEVEMENT_ID_12");
		achievementArray.Add("ACHIEVEMENT_ID_13");
		achievementArray.Add("ACHIEVEMENT_ID_14");
		achievementArray.Add("ACHIEVEMENT_ID_15");
		achievementArray.Add("ACHIEVEMENT_ID_16");
		achievementArray.Add("ACHIEVEMENT_ID_17");
		achievementArray.Add("ACHIEVEMENT_ID_18");
		achievementArray.Add("ACHIEVEMENT_ID_19");
		achievementArray.Add("ACHIEVEMENT_ID_20");
		achievementArray.Add("ACHIEVEMENT_ID_21");
		achievementArray.Add("ACHIEVEMENT_ID_22");
		achievementArray.Add("ACHIEVEMENT_ID_23");
		achievementArray.Add("ACHIEVEMENT_ID_24");
		achievementArray.Add("ACHIEVEMENT_ID_25");
		achievementArray.Add("ACHIEVEMENT_ID_26");
		achievementArray.Add("ACHIEVEMENT_ID_27");
		achievementArray.Add("ACHIEVEMENT_ID_28");
	}
}
