/*
 * Tracks the current theme and stage, the clear flag and time left for scoring, and a per-theme
 * table of stage data built from column-shaped input. Start looks up gameConfig, userData and
 * xmlReader on the shared "_var" object. SetThemeData must then run before any count, name or
 * content-type query, since they all read the arrays it fills. Navigation setters check bounds
 * against those counts, and Score combines the clear flag and time left with gameConfig's limits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

public class gameData : MonoBehaviour
{
    xmlReader xmlReader;
    gameConfig gameConfig;
    userData userData;
    gameData cu;

    Array themeDataArray;
    Array themeDataSortedArray;
    int presentThemeId;
    int presentStageId;
    bool isClear;
    float leftTime;

    string previousScene;

    public void Start()
    {
        xmlReader = GameObject.Find("_var").GetComponent<xmlReader>();
        gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
        userData = GameObject.Find("_var").GetComponent<userData>();
        cu = GameObject.Find("_var").GetComponent<gameData>();
        // Start resets both arrays to empty, so SetThemeData has to be called after Start or its
        // data is replaced.
        themeDataArray = new Array();
        themeDataSortedArray = new Array();
    }

    public string PreviousScene()
    {
        return this.previousScene;
    }

    public void SetPreviousScene(string sceneName)
    {
        this.previousScene = sceneName;
    }

    public int Score()
    {
        int returnValue = default(int );
        if (isClear) {
            // Scales scoreValue by the share of the timer left, floored: 100 * (30 / 60) = 50. A
            // clear with almost no time, such as 0.3 of 60, floors to 0 and is raised to 1; an
            // uncleared stage scores 0.
            returnValue = (int)Mathf.Floor(gameConfig.ScoreValue() * (leftTime / gameConfig.TimerMax()));
            if (returnValue <= 1) {
                returnValue = 1;
            }
        }
        else {
            returnValue = 0;
        }
        return returnValue;
    }
    //end of score function

    public void SetLeftTime(float floatValue)
    {
        leftTime = floatValue;
    }

    public float LeftTime()
    {
        return leftTime;
    }

    public bool IsClear()
    {
        return isClear;
    }

    public void SetIsClear(bool boolValue)
    {
        isClear = boolValue;
    }

    public void SetPresentThemeId(int themeId)
    {
        //success regardless of themeId sequence
        if (themeId <= ThemeCount() - 1) {
            presentThemeId = themeId;
        }
    }

    public void SetPresentStageId(int stageId)
    {
        // Out-of-range stage ids roll over: with 10 stages, stageId 10 fails here and, if a later
        // theme exists, moves to that theme at stage 0; on the last theme only the message is
        // printed.
        if (stageId <= StageCount(presentThemeId) - 1) {
            presentStageId = stageId;
        }
        else if (presentThemeId <= ThemeCount() - 2) {
            SetPresentThemeId(presentThemeId + 1);
            presentStageId = 0;
        }
        else {
            print("there is not a stage no more");
        }
    }

    public int PresentThemeId()
    {
        return presentThemeId;
    }

    public int PresentStageId()
    {
        return presentStageId;
    }

    public bool IsNextStage()
    {
        bool returnValue = default(bool );
        // True while a stage follows the current one: with 10 stages, ids 0 to 8 give true and id
        // 9 gives false.
        if (presentStageId <= StageCount(presentThemeId) - 2) {
            returnValue = true;
        }
        else {
            returnValue = false;
        }
        return returnValue;
    }

    public bool IsNextTheme()
    {
        bool returnValue = default(bool );
        if (presentThemeId <= ThemeCount() - 2) {
            returnValue = true;
        }
        else {
            returnValue = false;
        }
        return returnValue;
    }

    public void SetThemeData(Array themeData)
    {
        // Input is column-shaped: each of the 13 entries holds one value per theme. The loop
        // transposes it into one record per theme: slot 0 is the Korean name and slot 1 the other
        // name (chosen by ThemeName), slot 2 the stage count, and slots 3 to 12 one content-type
        // number per stage.
        themeDataArray = themeData;
        Array stageRecords = new Array();
        Array stageRecords_1 = new Array();
        Array stageRecords_2 = new Array();
        Array stageRecords_3 = new Array();
        Array stageRecords_4 = new Array();
        Array stageRecords_5 = new Array();
        Array stageRecords_6 = new Array();
        Array stageRecords_7 = new Array();
        Array stageRecords_8 = new Array();
        Array stageRecords_9 = new Array();
        Array stageRecords_10 = new Array();
        Array stageRecords_11 = new Array();
        Array stageRecords_12 = new Array();
        Array record = new Array();
        stageRecords = (Array)themeDataArray[0];
        stageRecords_1 = (Array)themeDataArray[1];
        stageRecords_2 = (Array)themeDataArray[2];
        stageRecords_3 = (Array)themeDataArray[3];
        stageRecords_4 = (Array)themeDataArray[4];
        stageRecords_5 = (Array)themeDataArray[5];
        stageRecords_6 = (Array)themeDataArray[6];
        stageRecords_7 = (Array)themeDataArray[7];
        stageRecords_8 = (Array)themeDataArray[8];
        stageRecords_9 = (Array)themeDataArray[9];
        stageRecords_10 = (Array)themeDataArray[10];
        stageRecords_11 = (Array)themeDataArray[11];
        stageRecords_12 = (Array)themeDataArray[12];
        for (int i = 0; i <= ThemeCount() - 1; i++) {
            record[0] = stageRecords[i];
            record[1] = stageRecords_1[i];
            record[2] = stageRecords_2[i];
            record[3] = stageRecords_3[i];
            record[4] = stageRecords_4[i];
            record[5] = stageRecords_5[i];
            record[6] = stageRecords_6[i];
            record[7] = stageRecords_7[i];
            record[8] = stageRecords_8[i];
            record[9] = stageRecords_9[i];
            record[10] = stageRecords_10[i];
            record[11] = stageRecords_11[i];
            record[12] = stageRecords_12[i];
            // A fresh Array is made after each Add, so theme records never share one instance.
            themeDataSortedArray.Add(record);
            record = new Array();
        }
    }
    //getting functions

    public int GalleryPictureCount()
    {
        int returnValue = default(int );
        // Opened theme id 3 gives 3 pictures, or 4 once everything is cleared.
        if (!(userData.IsAllClear())) {
            returnValue = userData.OpenedThemeId();
        }
        else {
            returnValue = userData.OpenedThemeId() + 1;
        }
        return returnValue;
    }

    public int ThemeCount()
    {
        int returnValue = default(int );
        Array stageRecords = new Array();
        // The theme count is the length of the first column, so every column needs at least that
        // many entries.
        stageRecords = (Array)themeDataArray[0];
        returnValue = stageRecords.length;
        return returnValue;
    }

    public object StageData(int themeId)
    {
        return themeDataSortedArray[themeId];
    }

    public string ThemeName(int themeId)
    {
        string returnValue = null;
        Array stageRecord = new Array();
        stageRecord = (Array)themeDataSortedArray[themeId];
        if (string.Compare(userData.Language(), "korean") == 0) {
            returnValue = stageRecord[0].ToString();
        }
        else {
            returnValue = stageRecord[1].ToString();
        }
        return returnValue;
    }

    public int StageCount(int themeId)
    {
        int returnValue = default(int );
        Array stageRecord = new Array();
        stageRecord = (Array)themeDataSortedArray[themeId];
        returnValue = int.Parse(stageRecord[2].ToString());
        return returnValue;
    }

    public int PresentContentTypeNum()
    {
        int returnValue = default(int );
        Array stageRecord = new Array();
        stageRecord = (Array)themeDataSortedArray[presentThemeId];
        print("/////////////////" + presentThemeId);
        print("/////////////////" + stageRecord[presentStageId + 3].ToString());
        // Stage n's content type is at slot n + 3, e.g. stage 2 reads slot 5, parsed from its text
        // form.
        returnValue = int.Parse(stageRecord[presentStageId + 3].ToString());
        return returnValue;
    }
}
