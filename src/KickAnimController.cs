/*
 * Runs the kick mode as two polling coroutines, one for the thief and one for the polish, which
 * animate sprites by swapping mainTexture frame by frame. A "Kick" notification sets KickAction.
 * The polish coroutine reads it in its idle state and starts either a scoring Kick or a Fall that
 * ends the game. At frame 5 of a Kick, it starts the thief's Bounce through shared index, frame
 * and type fields. The pointer moves back and forth through iTween completion callbacks until
 * SetGameOver stops it. SetGameOver also resets state, records high scores, may show an ad, and
 * spawns the end screen.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;

public class KickAnimController : MonoBehaviour 
{
	public AudioSource SFXPolish;
	public AudioSource SFXThief;
	public GameObject Pointer;
	public GameObject UIScreen;
	public AnimationData[] ThiefAnim;
	public AnimationData[] PolishAnim;
	/// <summary>
	/// Both coroutines switch on these state values. Any value not handled by a case ends that
	/// coroutine for good.
	/// </summary>
	[HideInInspector] public AnimationType ThiefAnimTyp;
	[HideInInspector] public AnimationType PolishAnimTyp;
	
	private SoundManager _soundMngr;
	public GameUI _gameUI;
	private int CurIndexPolishAnim;
	private int CurIndexThiefAnim;
	/// <summary>
	/// Set to 1 when a bounce starts and cleared by the thief idle branch, which spends one extra
	/// frame doing so.
	/// </summary>
	private int ThiefAction;
	private int CurFrameThief;
	private int CurFramePolish;
	/// <summary>
	/// 0 means no press, 1 a successful kick and 2 a failed kick. ControlButtons writes it and
	/// PlayPolishAnimation clears it.
	/// </summary>
	private int KickAction;
	private int BarMoveTrigger;
	
	private bool isStartGame;
	private bool reverse;

	// Use this for initialization
	void Start () 
	{
		// Needs an object named "GS" with a SoundManager in the scene.
		_soundMngr = GameObject.Find("GS").GetComponent<SoundManager>();
		StartGame();
	}
	
	void StartGame()
	{
		ThiefAnimTyp = AnimationType.Ideal;
		PolishAnimTyp = AnimationType.Ideal;
		NotificationCentre.AddObserver(this, "ControlButtons");
		// The pointer and the help/yellow-bar start wait 2 s. The coroutines start at once but
		// only animate while the state is Playing.
		Invoke("PointerMovement", 2f);
		Invoke("ShowHelpKick", 2f);
		GetComponent<GamePlay>().SetScoreData(1);
		StartCoroutine(PlayThiefAnimation());
		StartCoroutine(PlayPolishAnimation());
	}

	void ShowHelpKick()
	{
		if(GS.curGameMode == GameMode.Kick && GS.isGoodToGOKick == false){
			_gameUI.ShowHelp(0);
		}
		GetComponent<GamePlay>()._YelloBarsTrigger[0].YellowBarMovement();
	}
	/// <summary>
	/// Presses are ignored unless the polish is idle. GS.isCanKick decides between success and a
	/// miss, and success clears it. SetPunchLine(0) runs for any event data, including non-"Kick"
	/// data.
	/// </summary>
	void ControlButtons(ButtonEventArgs arg)
	{
		switch(arg.Data)
		{
			case "Kick":
					if(PolishAnimTyp != AnimationType.Ideal)
					{
						return;
					}
				
					if(GS.isCanKick)
					{
						GS.isCanKick = false;
						if(!GS.isGoodToGOKick)
						{
							GS.isGoodToGOKick = true;
							_gameUI.ShowHelp(3);
						}
						KickAction = 1;
						_soundMngr.PlaySFX(11, SFXPolish);
					}
					else
					{
						KickAction = 2;
						_soundMngr.PlaySFX(11, SFXPolish);
					}
				break;
		}
		_gameUI.SetPunchLine(0);
	}
	
	/// <summary>
	/// In idle, frames 0–5 loop at GS.ThiefAnimSpeed with a 0.1 s pause at each wrap. Bounce plays
	/// the whole array of the current index once, then returns to idle. The inner break only leaves
	/// the switch, not the loop.
	/// </summary>
	IEnumerator PlayThiefAnimation()
	{
		while(true)
		{
			if(GS.CurGameState == GameState.Playing)
			{
				switch(ThiefAnimTyp)
				{
					case AnimationType.Ideal:
							if(ThiefAction != 0)
							{
								ThiefAction = 0;
								// WaitForSeconds(0) still gives up at least one frame.
								yield return new WaitForSeconds(0f);
							}
							else
							{
								if(CurIndexThiefAnim != 0)
								{
									ThiefAnim[CurIndexThiefAnim].Obj.SetActive(false);
								}
								CurIndexThiefAnim = 0;
								ThiefAnim[CurIndexThiefAnim].Obj.SetActive(true);
								if(CurFrameThief < 6)
								{
									ThiefAnim[CurIndexThiefAnim].rend[0].material.mainTexture = ThiefAnim[CurIndexThiefAnim].texture[CurFrameThief];
								}
								else
								{
									CurFrameThief = 0;
									yield return new WaitForSeconds(0.1f);
									break;
								}
								CurFrameThief++;
								yield return new WaitForSeconds(GS.ThiefAnimSpeed);
							}
						break;
					case AnimationType.Bounce:
							// The idle object is hidden on every bounce step so only the bounce
							// object shows.
							ThiefAnim[0].Obj.SetActive(false);
							ThiefAnim[CurIndexThiefAnim].Obj.SetActive(true);
							if(CurFrameThief < ThiefAnim[CurIndexThiefAnim].texture.Length)
							{
								ThiefAnim[CurIndexThiefAnim].rend[0].material.mainTexture = ThiefAnim[CurIndexThiefAnim].texture[CurFrameThief];
							}
							else
							{
								CurFrameThief = 0;
								ThiefAnimTyp = AnimationType.Ideal;
								yield return new WaitForSeconds(0f);
								break;
							}
							CurFrameThief++;
							yield return new WaitForSeconds(GS.ThiefAnimSpeed);
						break;
					default:
						yield break;
				}
			}
			else
			{
				yield return new WaitForSeconds(0f);
			}
		}
	}
	
	IEnumerator PlayPolishAnimation()
	{
		while(true)
		{
			if(GS.CurGameState == GameState.Playing)
			{
				switch(PolishAnimTyp)
				{
					case AnimationType.Ideal:
							// The score only rises when a pending press is seen here, so a press
							// made mid-cycle takes effect at the next idle step.
							if(KickAction == 1)
							{
								KickAction = 0;
								CurFramePolish = 0;
								CurIndexPolishAnim = 1;
								GS.Score++;
								GetComponent<GamePlay>().SetScoreData(1);
								PolishAnimTyp = AnimationType.Kick;
								yield return new WaitForSeconds(0f);
							}
							else
							if(KickAction == 2)
							{
								KickAction = 0;
								CurFramePolish = 0;
								CurIndexPolishAnim = 2;
								_soundMngr.PlaySFX(12, SFXPolish);
								PolishAnimTyp = AnimationType.Fall;
								yield return new WaitForSeconds(0f);
							}
							else
							{
								if(CurIndexPolishAnim != 0)
								{
									PolishAnim[CurIndexPolishAnim].Obj.SetActive(false);
								}
								CurIndexPolishAnim = 0;
								PolishAnim[CurIndexPolishAnim].Obj.SetActive(true);
								if(CurFramePolish < PolishAnim[CurIndexPolishAnim].texture.Length)
								{
									PolishAnim[CurIndexPolishAnim].rend[0].material.mainTexture = PolishAnim[CurIndexPolishAnim].texture[CurFramePolish];
								}
								else
								{
									CurFramePolish = 0;
									yield return new WaitForSeconds(0.1f);
									break;
								}
								CurFramePolish++;
								yield return new WaitForSeconds(GS.PolishAnimSpeed);
							}
						break;
					case AnimationType.Kick:
					case AnimationType.Fall:
							PolishAnim[0].Obj.SetActive(false);
							PolishAnim[CurIndexPolishAnim].Obj.SetActive(true);
							if(CurFramePolish < PolishAnim[CurIndexPolishAnim].texture.Length)
							{
								// At frame 8 of the fall, index 2, the object is moved to local x
								// 3.25. Nothing here moves it back.
								if(CurIndexPolishAnim == 2 && CurFramePolish == 8)
								{
									Vector3 v3 = PolishAnim[CurIndexPolishAnim].Obj.transform.localPosition;
									v3.x = 3.25f;
									PolishAnim[CurIndexPolishAnim].Obj.transform.localPosition = v3;
								}
								PolishAnim[CurIndexPolishAnim].rend[0].material.mainTexture = PolishAnim[CurIndexPolishAnim].texture[CurFramePolish];
							}
							else
							{
								CurFramePolish = 0;
								PolishAnimTyp = AnimationType.Ideal;
								// Only the fall ends the game: shake, a 0.1 s pause, then GameOver
								// stops both coroutines from animating before the reset runs.
								if(CurIndexPolishAnim == 2)
								{
									iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
									yield return new WaitForSeconds(0.1f);
									GS.CurGameState = GameState.GameOver;
									StartCoroutine(SetGameOver());
								}
								break;
							}
							// At frame 5 of a kick, the thief bounce starts. Random.Range with
							// ints excludes the upper bound, so one of four clips from SadEnjoy
							// plays.
							if(CurFramePolish == 5 && CurIndexPolishAnim != 2)
							{
								CurFrameThief = 0;
								CurIndexThiefAnim = 1;
								ThiefAction = 1;
								_soundMngr.PlaySFX(2, SFXPolish);
								int idx = Random.Range((int)FX_Index.SadEnjoy, (int)FX_Index.SadEnjoy + 4);
								_soundMngr.PlaySFX(idx, SFXThief);
								ThiefAnimTyp = AnimationType.Bounce;
							}
							CurFramePolish++;
							// Kick frames run at half the delay, for example PolishAnimSpeed 0.1
							// gives 0.05 s per kick frame and 0.1 s per fall frame.
							float wait = PolishAnimTyp == AnimationType.Fall ? GS.PolishAnimSpeed : GS.PolishAnimSpeed * 0.5f;
							yield return new WaitForSeconds(wait);
						break;
					default:
						yield break;
				}
			}
			else
			{
				yield return new WaitForSeconds(0f);
			}
		}
	}

	IEnumerator SetGameOver()
	{
		yield return new WaitForSeconds(0f);
		CurIndexPolishAnim = 0;
		CurIndexThiefAnim = 0;
		ThiefAction = 0;
		CurFrameThief = 0;
		CurFramePolish = 0;
		KickAction = 0;
		GS.isCanKick = false;
		ThiefAnimTyp = AnimationType.Ideal;
		PolishAnimTyp = AnimationType.Ideal;
		iTween.Stop(Pointer);

		// GetInt returns 0 for a missing key, so the first positive score is saved and submitted.
		if(GS.Score > PlayerPrefs.GetInt("HighScoreKick"))
		{
			PlayerPrefs.SetInt("HighScoreKick", GS.Score);
			GS.submitScore(GS.LEADERBOARDID_KICK,GS.Score);
		}

		// Uses the same "HighFatPunch" key as the punch controller, so both modes share one
		// lowest-Fat record.
		if(GS.Fat < PlayerPrefs.GetInt("HighFatPunch"))
		{
			PlayerPrefs.SetInt("HighFatPunch", GS.Fat);
			GS.submitScore(GS.LEADERBOARDID_WEIGHT,PlayerPrefs.GetInt("HighFatPunch"));
		}
		// Unless RemoveAds is nonzero, an interstitial is requested and the end screen waits 0.25
		// s.
		if(PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial(Singleton<GoogleMobileAdsScript>.Me.gameOverAdID);
			yield return new WaitForSeconds(0.25f);
			GS.isFirstTimeAd = false;
		}
		Instantiate(UIScreen);
	}

	/// <summary>
	/// Alternates the target x between -6.55 and -11.75 and calls itself again through oncomplete.
	/// speedFactor starts at 2.5 on every call, so a multiple-of-5 score makes it 2.9: with
	/// PointerSpeed 1, that gives speed 2.9 instead of 2.5.
	/// </summary>
	void PointerMovement()
	{
		reverse = !reverse;
		float val = reverse ? -6.55f:-11.75f;
		float speedFactor = 2.5f;
		if(GS.Score % 5 == 0)
		{
			speedFactor = speedFactor < 4 ? speedFactor+0.4f : 4;
		}
		iTween.MoveTo(Pointer, iTween.Hash("x", val, "speed", GS.PointerSpeed * speedFactor, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "PointerMovement", "oncompletetarget", gameObject));
	}
}
