/*
 * Holds fixed game settings and link addresses, fills them all in Awake, and hands them out
 * through getter methods; only the app mode also has a setter. Other components, such as gameData,
 * fetch this component from the shared "_var" object and read values like the score and timer
 * limits, so Awake must have run before they ask. Link lookups pick an address either by version
 * type or by a short key, and return null when nothing matches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameConfig : MonoBehaviour
{
    string ver;
    string verType;
    int itemPointCountBasic;
    int itemPointCountMax;
    int itemPointExpMax;
    int itemPointExpValue;
    int totalScoreMax;
    float timerMax;
    float timePenaltyValue;
    int scoreValue;
    string defaultLanguage;
    int hintItemValue;
    int clockItemValue;
    float fxHintDuration;
    float fxClockDuration;
    int bugValue;
    string urlFacebook;
    string urlPay;
    string urlGoogleReview;
    string urlGoogleReviewFree;
    string url47FindDifference;
    string url47;
    string urlSnowman;
    string urlFood;
    string urlApp3;
    string urlBlog;
    string urlGoogleStore;
    int adRewardValue;
    int reviewRewardValue;
    int downRewardValue;
    bool isDebug;
    string appMode;

    public void Awake()
    {
        // Default mode; SetAppMode is the only other writer, so any other value comes from a
        // caller after Awake.
        appMode = "live";

        ver = "0.972";
        // verType drives UrlGoogleReview: "free" selects the free review address, "pay" the other
        // one, and any other value yields null.
        verType = "free";
        isDebug = false;

        // The three reward amounts are only stored here and returned by their getters; this class
        // does not apply them.
        adRewardValue = 10;
        reviewRewardValue = 20;
        downRewardValue = 10;

        //game environment
        itemPointCountBasic = 5;
        itemPointCountMax = 99;
        itemPointExpMax = 1000;
        itemPointExpValue = 100;
        timePenaltyValue = 30.0f;
        // scoreValue and timerMax together set the stage score in gameData.Score: scoreValue times
        // the share of timerMax left, so 45 of 60 left gives floor(100 * 0.75) = 75.
        scoreValue = 100;
        timerMax = 60.0f;
        totalScoreMax = 10000;
        hintItemValue = 3;
        clockItemValue = 2;

        fxHintDuration = 2.0f;
        fxClockDuration = 5.0f;

        bugValue = 100;

        urlFacebook = "https://www.facebook.com/example.studio";
        urlPay = "https://play.google.com/store/apps/details?id=com.examplestudio.findTheDifferenceFree";
        urlGoogleReview = "https://play.google.com/store/apps/details?id=com.examplestudio.findTheDifferenceFree";
        urlGoogleReviewFree = "https://play.google.com/store/apps/details?id=com.examplestudio.findTheDifferenceFree";
        url47FindDifference = "https://play.google.com/store/apps/details?id=com.examplestudio.findTheDifferenceSnowMan";
        url47 = "https://play.google.com/store/apps/details?id=com.examplestudioworks.findWrongPicture";
        urlSnowman = "https://play.google.com/store/apps/details?id=com.examplestudio.findTheDifferenceSnowMan";
        urlFood = "https://play.google.com/store/apps/details?id=com.exampleapps.differentPic";
        urlApp3 = "https://play.google.com/store/apps/details?id=com.exampleapps.differentPicAnimal";
        urlGoogleStore = "https://play.google.com/store/apps/details?id=com.examplestudio.findTheDifferenceFree";
        urlBlog = "http://blog.naver.com/examplestudio";


        // A Korean system language maps to "korean" and every other system language to "english";
        // gameData.ThemeName compares userData's language against the same lowercase "korean", so
        // these spellings must stay in step.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            defaultLanguage = "korean";
        }
        else
        {
            defaultLanguage = "english";
        }
    }

    public string AppMode()
    {
        return appMode;
    }

    /// <summary>
    /// Any string is stored as given and returned unchanged by AppMode.
    /// </summary>
    public void SetAppMode(string stringValue)
    {
        appMode = stringValue;
    }

    public int ReviewRewardValue()
    {
        return reviewRewardValue;
    }

    public bool IsDebug()
    {
        return isDebug;
    }

    public string VerType()
    {
        return verType;
    }

    public int DownRewardValue()
    {
        return downRewardValue;
    }

    public int AdRewardValue()
    {
        return adRewardValue;
    }

    public string Ver()
    {
        return ver;
    }

    public string UrlFacebook()
    {
        return urlFacebook;
    }

    public string UrlPay()
    {
        return urlPay;
    }

    /// <summary>
    /// Chooses by exact match on verType using string.Compare; with verType set to "free" in Awake
    /// this returns the free review address, and a verType other than "free" or "pay" gives null.
    /// </summary>
    public string UrlGoogleReview()
    {
        string returnValue = null;
        if (string.Compare(verType, "free") == 0)
        {
            returnValue = urlGoogleReviewFree;
        } else if (string.Compare(verType, "pay") == 0)
        {
            returnValue = urlGoogleReview;
        }
        return returnValue;
    }

    public string Url47FindDifference()
    {
        return url47FindDifference;
    }

    //url, 47, snowman, googleStore

    public string Url(string urlValue)
    {
        // Maps a short key to a stored address: "47", "snowman", "googleStore", "food", "facebook"
        // and "app3". Keys are case-sensitive, and any other key, including null, falls to default
        // and returns null.
        string returnValue = null;

        switch (urlValue)
        {
            case "47":
                returnValue = url47;
                break;
            case "snowman":
                returnValue = urlSnowman;
                break;
            case "googleStore":
                returnValue = urlGoogleStore;
                break;
            case "food":
                returnValue = urlFood;
                break;
            case "facebook":
                returnValue = urlFacebook;
                break;
            case "app3":
                returnValue = urlApp3;
                break;
            default:
                break;
        };
        return returnValue;
    }


    public int ScoreValue()
    {
        return scoreValue;
    }

    public float TimePenaltyValue()
    {
        return timePenaltyValue;
    }

    public string DefaultLanguage()
    {
        return defaultLanguage;
    }

    public int ItemPointCountBasic()
    {
        return itemPointCountBasic;
    }

    public int ItemPointCountMax()
    {
        return itemPointCountMax;
    }

    public int TotalScoreMax()
    {
        return totalScoreMax;
    }

    public float TimerMax()
    {
        return timerMax;
    }

    public int ItemPointExpMax()
    {
        return itemPointExpMax;
    }

    public int ItemPointExpValue()
    {
        return itemPointExpValue;
    }

    public int HintItemValue()
    {
        return hintItemValue;
    }

    public int ClockItemValue()
    {
        return clockItemValue;
    }

    public float FxHintDuration()
    {
        return fxHintDuration;
    }

    public float FxClockDuration()
    {
        return fxClockDuration;
    }

    public int BugValue()
    {
        return bugValue;
    }
    //end of function controls
}
