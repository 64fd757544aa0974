/*
 * Starts the game's ad and sign-in services and saved preferences, counts launches, and makes the
 * thief regain weight while the app is paused or closed. Start sets up Chartboost, requests three
 * interstitials, signs in to Play Games, writes any missing PlayerPrefs defaults and counts the
 * launch, then shows the start ad three seconds later. Pausing stores the time in LastPlayed.
 * Resuming runs CheckForWeightGain two seconds later, which raises HighFatPunch from the elapsed
 * hours and slides a popup in. HideWeightPopUp undoes that popup, and static helpers submit
 * leaderboard scores and share the current Score.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;
using Prime31;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

/// <summary>
/// Marker attribute whose constructor takes a type and keeps nothing, since the class has no
/// members.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute (System.Type type)
    {

    }
}

public class GS : MonoBehaviour
{
    #region Variables
    //Game Setting
    public static int Score = 0;
    public static string[] InAppIDs = { "but.removeads" };
    public static GameMode curGameMode;
    public static GameState CurGameState;
    public static string APPLICATION_URL = "https://butkick.example/";
    public static string APPLICATION_NAME = "But Kick";
    public string CBAppID = "YOUR_CHARTBOOST_APP_ID";
    public string CBAppSecret = "YOUR_CHARTBOOST_APP_SIGNATURE";

    //Leaderboards
    public static string LEADERBOARDID_KICK = "YOUR_LEADERBOARD_ID_KICK";
    public static string LEADERBOARDID_TUMMY = "YOUR_LEADERBOARD_ID_TUMMY";
    public static string LEADERBOARDID_WEIGHT = "YOUR_LEADERBOARD_ID_WEIGHT";
    	
    public static int Fat = 100;
    public static int PlayCount = 0;
	public static float ScaleSpeed = 1;
	public static float ThiefAnimSpeed = 0.05f;
	public static float PolishAnimSpeed = 0.05f;
	public static float IdealTime = 10;
    public static float PointerSpeed = 0.7f;

    public static bool isCanKick = false;
    public static bool isGoodToGOKick = false;
    public static bool isGoodToGOPunch = false;
    public static bool isFirstTimeAd;

    private GameObject WeightPopUp;
    private exSpriteFont GainText;
    private string prevlayer = string.Empty;
    #endregion

    #region Default Functions
    void Start ()
    {
        Prime31.ChartboostAndroid.init(CBAppID, CBAppSecret, true);
        isFirstTimeAd = true;

        //Google Mobile Ads
        Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(Singleton<GoogleMobileAdsScript>.Me.gameStartAdID);
        Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(Singleton<GoogleMobileAdsScript>.Me.changeModeAdID);
        Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(Singleton<GoogleMobileAdsScript>.Me.gameOverAdID);

        //Check if user is already signed-in
        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
        }
        else
        {
            PlayGameServices.authenticate();
        }

        //PlayerPrefs
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
        }
        if (!PlayerPrefs.HasKey("Pause"))
        {
            PlayerPrefs.SetInt("Pause", 0);
        }
        if (!PlayerPrefs.HasKey("SFX"))
        {
            PlayerPrefs.SetInt("SFX", 1);
        }
        if (!PlayerPrefs.HasKey("RemoveAds"))
        {
            PlayerPrefs.SetInt("RemoveAds", 0);
        }
        if (!PlayerPrefs.HasKey("HighScorePunch"))
        {
            PlayerPrefs.SetInt("HighScorePunch", 0);
        }
        if (!PlayerPrefs.HasKey("HighScoreKick"))
        {
            PlayerPrefs.SetInt("HighScoreKick", 0);
        }
        if (!PlayerPrefs.HasKey("HighFatPunch"))
        {
            // The thief's saved weight starts at 100, the same cap that CheckForWeightGain clamps
            // to.
            PlayerPrefs.SetInt("HighFatPunch", 100);
        }
        if (!PlayerPrefs.HasKey("LastPlayed"))
        {
            // Written in the same format that OnApplicationPause stores and CheckForWeightGain
            // parses back.
            PlayerPrefs.SetString("LastPlayed",DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
        }
        if (!PlayerPrefs.HasKey("GameStart"))
        {
            PlayerPrefs.SetInt("GameStart", 0);
        }

        GetComponent<SoundManager>().PlayBG();

        // When object created, start listening
        NotificationCentre.AddObserver(this, "HideWeightPopUp");

        curGameMode = GameMode.Kick;
        CurGameState = GameState.Playing;

        // GameStart counts launches and becomes 1 on the first Start, so the check in
        // DisplayStartAD for more than 4 first passes on the fifth launch.
        int GameStart = PlayerPrefs.GetInt("GameStart");
        GameStart++;
        PlayerPrefs.SetInt("GameStart", GameStart);
        Invoke("DisplayStartAD",3);
    }

    public void DisplayStartAD()
    {
        Debug.Log("In Display Start Ad..");
        // Skipped when the RemoveAds flag is set or during the first four launches.
        if (PlayerPrefs.GetInt("RemoveAds") == 0 && PlayerPrefs.GetInt("GameStart")>4)
        {
            Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial ( Singleton<GoogleMobileAdsScript>.Me.gameStartAdID);
            Debug.Log("After Display Start Ad!");
        }
    }
    public void CheckForWeightGain()
    {
        DateTime OldTime = DateTime.Parse(PlayerPrefs.GetString("LastPlayed"));
        // Elapsed time is rounded to whole hours, so 5.6 hours counts as 6 and passes the check
        // below.
        int hoursBetween = Mathf.RoundToInt((float)(DateTime.Now - OldTime).TotalHours);
        int weightGain = 0;
        if (hoursBetween > 5)
        {
            // One kilogram for each full six hours, so 13 hours gives 2 and 6 hours gives 1.
            weightGain = hoursBetween / 6;
            int curFat = PlayerPrefs.GetInt("HighFatPunch");
            if (curFat < 100)
            {
                ShowWeightGainPopUp("The thief has gained \n" + weightGain + " Kgs weight");
                curFat += weightGain;
                // Capped at 100, so a weight of 95 plus a gain of 8 stores 100.
                if (curFat > 100)
                    curFat = 100;
                PlayerPrefs.SetInt("HighFatPunch", curFat);
            }
            else
            {
                ShowWeightGainPopUp("The thief has reached \n 100 Kgs");
            }
        }
    }

    void ShowWeightGainPopUp(string message)
    {
        // Requires an object named WeightPopUp with a TextGain child that holds an exSpriteFont.
        WeightPopUp = GameObject.Find("WeightPopUp");
        exSpriteFont GainText = WeightPopUp.transform.FindChild("TextGain").GetComponent<exSpriteFont>();
        // Saves the current layer so HideWeightPopUp can restore it after the popup takes the
        // PopUp layer.
        prevlayer = GameEngine.CurrentLayer;
        GainText.text = message;
        GameEngine.CurrentLayer = "PopUp";
        WeightPopUp.transform.position = new Vector3(0, 8, 0);
        // Slides the popup in from y 8 to y 1 over one second.
        iTween.MoveTo(WeightPopUp, iTween.Hash("y", 1, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
    }

    /// <summary>
    /// Reverses ShowWeightGainPopUp by restoring the saved layer and moving the popup back off to y
    /// -8, and is registered as a NotificationCentre observer in Start.
    /// </summary>
    IEnumerator HideWeightPopUp()
    {
        GameEngine.CurrentLayer = prevlayer;
        iTween.MoveTo(WeightPopUp, iTween.Hash("y", -8, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(1);
    }
    #endregion

    #region Game Services
    /// <summary>
    /// Signs in first when needed, then submits the score with an empty tag.
    /// </summary>
    public static void submitScore(string leaderboardID, long score)
    {
        if (!PlayGameServices.isSignedIn())// Check if user is already signed-in
        {
            PlayGameServices.authenticate();
        }
        PlayGameServices.submitScore(leaderboardID, score, string.Empty);
    }
    #endregion

    #region Application Events
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // On resume, the weight check waits two seconds.
            Invoke("CheckForWeightGain",2);
        }
        else
        {
            // On pause, stores the time from which the next resume measures elapsed hours.
            PlayerPrefs.SetString("LastPlayed", DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
        }
    }
    #endregion

    #region EventHandlers
    void interstialAdRecived()
    {
        Debug.Log("Interstial Receved!!");
        // Clears isFirstTimeAd on the first received interstitial, but only while on MainMenu with
        // ads not removed.
        if (isFirstTimeAd && PlayerPrefs.GetInt("RemoveAds") == 0 && Application.loadedLevelName == "MainMenu")
        {
            Debug.Log("IN First Time Loop!");
            isFirstTimeAd = false;
        }
    }
    void interstialFailed(string error)
    {
        Debug.Log("Interstial Failed"+error);
    }
	#endregion

    public static void SShare ()
    {
        // Shares the static Score through the Android share sheet with a title and chooser
        // caption.
        EtceteraAndroid.shareWithNativeShareIntent("Whooo...!!!, I have scored " + Score + " in " + APPLICATION_NAME + "\n.Can you beat my score? \n" + APPLICATION_URL, APPLICATION_NAME, "Share on...");
    }
}
#region Classes
/// <summary>
/// Serializable so Unity saves and edits instances as inspector fields.
/// </summary>
[System.Serializable]
public class AnimationData
{
    public GameObject Obj;
    public Renderer[] rend;
    public Texture2D[] texture;
}
[System.Serializable]
public class ExtraTexture
{
    public Texture2D[] texture;
}
public enum GameMode
{
    Kick,
    Punch
}
public enum GameState
{
    Playing,
    Pause,
    GameOver
}
public enum AnimationType
{
    Ideal,
    Bounce,
    Kick,
    Fall,
    LeftPunch,
    RightPunch
}
/// <summary>
/// SoundManager.SFXClips indices: SadThief starts the three clips of the thief being hit, SadEnjoy
/// the four that follow, Grunt the thief's hit on the policeman.
/// </summary>
public enum FX_Index
{
    SadThief = 3,
    SadEnjoy = 6,
    Grunt = 10
}
/// <summary>
/// GameUI.Childs indices of the punch bars.
/// </summary>
public enum BarIndex
{
    L_Red = 10,
    R_Red = 11
}
/// <summary>
/// PunchLine and Pointers indices of each side.
/// </summary>
public enum PunchDirectory
{
    Left = 1,
    Right = 2
}
#endregion
