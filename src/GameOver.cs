/*
 * Runs the game-over panel. On start it labels the panel for the current mode (kicks or punches),
 * reads that mode's saved best from PlayerPrefs, saves GS.Fat and slides the pieces in. It then
 * takes ButtonEvents notifications. Menu slides everything out, waits one second, spawns UIScreen
 * and destroys itself. Replay and the kick and punch buttons go through ReplayGame, which resets
 * the score, waits for the slide-out, sets the state and mode, and loads the Wait scene. The kick
 * and punch buttons first request an interstitial ad unless RemoveAds is set.
 */
using System.Collections;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class GameOver : MonoBehaviour
{
    public GameObject UIScreen;
    public GameObject[] Childs;
    public exSpriteFont Score,HighScore,ScoreText, HighScoreText;
    private GameObject[] AnimObjs;
    private SoundManager _soundMngr;
	void Start()
	{
		GameEngine.CurrentLayer = "GameOver";		
		if (GS.curGameMode == GameMode.Kick)
		{
			ScoreText.text = "Kicks";
			// Kick mode hides Childs[4] and punch mode hides Childs[5]. The high-score text sits
			// at local x 2 in kick mode and 2.56 in punch mode, and its y and z are kept.
			Childs[4].SetActive(false);
			HighScoreText.text = "Highest Kicks";
			HighScore.text = PlayerPrefs.GetInt ("HighScoreKick").ToString ();
			HighScore.transform.localPosition = new Vector3(2f, HighScore.transform.localPosition.y, HighScore.transform.localPosition.z);
		}
		else
		{
			Childs[5].SetActive(false);
			ScoreText.text = "Punches";
			HighScoreText.text = "Highest Punches";
			HighScore.text = PlayerPrefs.GetInt ("HighScorePunch").ToString ();
			HighScore.transform.localPosition = new Vector3(2.56f, HighScore.transform.localPosition.y, HighScore.transform.localPosition.z);
		}

        PlayerPrefs.SetInt("Fat", GS.Fat);

		Score.text = GS.Score.ToString();

        // It registers under the same name as the ButtonEvents coroutine below, which casts its
        // argument to ButtonEventArgs and switches on Data.
        NotificationCentre.AddObserver(this, "ButtonEvents");

        StartCoroutine(ApplyEffect(1));
	}
	/// <summary>
	/// Data values that match no case do nothing. In the menu case the slide-out coroutine runs
	/// alongside this one while it waits one second, then spawns UIScreen and destroys this object.
	/// </summary>
	IEnumerator ButtonEvents(object extra)
	{
        ButtonEventArgs arg = (ButtonEventArgs)extra;
		switch (arg.Data)
		{
		    case "menu":
                GS.isFirstTimeAd = false;
                StartCoroutine(ApplyEffect(0));
                yield return new WaitForSeconds(1f);
                Instantiate(UIScreen);
                Destroy(gameObject);
                break;
		    case "replay":
                GS.isFirstTimeAd = false;
                StartCoroutine(ReplayGame(GS.curGameMode));
                break;
		    case "kick":
			// A stored RemoveAds of 0, which is also PlayerPrefs' default when the key is missing,
			// means ads are on. The interstitial is requested and the mode change waits 0.25 s
			// after it.
			if(PlayerPrefs.GetInt ("RemoveAds") == 0)
			{
				Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial(Singleton<GoogleMobileAdsScript>.Me.changeModeAdID);
				yield return new WaitForSeconds(0.25f);
				GS.isFirstTimeAd = false;
			}
			StartCoroutine(ReplayGame(GameMode.Kick));
                break;
		    case "punch":
			if(PlayerPrefs.GetInt ("RemoveAds") == 0)
			{
				Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial(Singleton<GoogleMobileAdsScript>.Me.changeModeAdID);
				yield return new WaitForSeconds(0.25f);
				GS.isFirstTimeAd = false;
			}
			StartCoroutine(ReplayGame(GameMode.Punch));
                break;
            case "share": 
                GS.SShare();
                break;
            case "GC":
                Prime31.PlayGameServices.showLeaderboards();
                break;
		}
	}
    /// <summary>
    /// This waits for the whole ApplyEffect(0) coroutine, including its 0.2 s delay, before it sets
    /// Playing and the given mode. That mode replaces GS.curGameMode for the next round.
    /// </summary>
    IEnumerator ReplayGame(GameMode mode)
	{	
		GS.Score = 0;
        yield return StartCoroutine(ApplyEffect(0));

        GS.CurGameState = GameState.Playing;
        GS.curGameMode = mode;

		Application.LoadLevel("Wait");
	}
    /// <summary>
    /// Index 0 slides every child except the last to local y 8 and hides the last one. With seven
    /// children, indices 0 to 5 slide and Childs[6] is hidden. Index 1 brings in children 2, 1,
    /// then 0 and 6, 0.1 s apart, and shows child 3 after a further 0.5 s. Other indices do
    /// nothing.
    /// </summary>
    IEnumerator ApplyEffect(int index)
    {
        switch (index)
        {
            case 0:
                for (int i = 0; i < Childs.Length; i++)
                {
                    if (i != Childs.Length - 1)
                        iTween.MoveTo(Childs[i], iTween.Hash("y", 8, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
                    else
                        Childs[i].SetActive(false);
                }

                yield return new WaitForSeconds(0.2f);
                break;
            case 1:
                iTween.MoveTo(Childs[2], iTween.Hash("y", 0f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.1f);
                iTween.MoveTo(Childs[1], iTween.Hash("y", 1.2f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.1f);
                iTween.MoveTo(Childs[0], iTween.Hash("y", 3.45f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutBack));
                iTween.MoveTo(Childs[6], iTween.Hash("y", 3.9f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.5f);
                Childs[3].SetActive(true);
                break;
            default:
                break;
        }
    }
}
