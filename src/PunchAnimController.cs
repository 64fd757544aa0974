/*
 * Runs the punch mode, where left and right punches must alternate. Start picks the first side:
 * random when GS.isGoodToGOPunch is set, otherwise side 0. It then sets the timer renderers and
 * red bars and starts the pointer after 1 s. A press on the open side queues a PunchAction, which
 * the polish coroutine plays at the end of its idle cycle, scoring at frame 3 and bouncing the
 * thief. A press when GS.isCanKick is false calls HitPolish, and so does idling longer than
 * GS.IdealTime, which Update measures. HitPolish plays the thief kick, which at frame 6 triggers
 * the polish fall and then game over.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;

public class PunchAnimController : MonoBehaviour 
{
	public AudioSource SFXPolish;
	public AudioSource SFXThief;
	public GameObject UIScreen;
	public AnimationData[] ThiefAnim;
	public AnimationData[] PolishAnim;
	public Renderer[] TimerObj;
	public GameUI _gameUI;
	[HideInInspector] public AnimationType ThiefAnimTyp;
	[HideInInspector] public AnimationType PolishAnimTyp;
	
	private SoundManager _soundMngr;
	private GamePlay _gamePlay;
	private int CurIndexPolishAnim;
	private int CurIndexThiefAnim;
	private int CurFrameThief;
	private int CurFramePolish;
	/// <summary>
	/// 0 means none, otherwise a PunchDirectory value that is also used as the PolishAnim index of
	/// the punch to play.
	/// </summary>
	private int PunchAction;
	/// <summary>
	/// The current side, 0 or 1. It selects the pointer at Pointers[PunchIndex+1] and the timer
	/// button that PointerMovement enables.
	/// </summary>
	private int PunchIndex;
	/// <summary>
	/// Seconds the polish has stayed idle since the last reset, compared against GS.IdealTime.
	/// </summary>
	private float timer = 0;
	
	/// <summary>
	/// False until the first PointerMovement, so presses before then are dropped.
	/// </summary>
	private bool isStartGame;
	private bool reverse = false;
	private float target;
	
	// Use this for initialization
	void Start () 
	{
		ThiefAnimTyp = AnimationType.Ideal;
		PolishAnimTyp = AnimationType.Ideal;
		_gamePlay = GetComponent<GamePlay>();
		_soundMngr = GameObject.Find("GS").GetComponent<SoundManager>();
		NotificationCentre.AddObserver(this, "ControlButtonsPunch");
		if(GS.isGoodToGOPunch)
		{
			// Values 0–4 give side 0 and 5–9 give side 1, an even chance.
			int idx = Random.Range(0, 10);
			PunchIndex = idx < 5 ? 0 : 1;
		}
		// The timer on the current side gets progress 0 and the other gets 1.
		if(PunchIndex < 1)
		{
			SetTimerValue(0, 0);
			SetTimerValue(1, 1);
		}
		else
		{
			SetTimerValue(0, 1);
			SetTimerValue(1, 0);
		}
		_gameUI.punchIndex = PunchIndex;
		// Both timer buttons start disabled. PointerMovement enables the one for PunchIndex.
		TimerObj[0].transform.parent.GetComponent<Button>().enabled = false;
		TimerObj[1].transform.parent.GetComponent<Button>().enabled = false;
		_gameUI.SetBar((int)BarIndex.L_Red, true);
		_gameUI.SetBar((int)BarIndex.R_Red, true);
		Invoke("PointerMovement", 1f);
		Invoke("ShowHelpPunch", 1f);
		GetComponent<GamePlay>().SetScoreData(0);
		StartCoroutine(PlayThiefAnimation());
		StartCoroutine(PlayPolishAnimation());
	}

	void ShowHelpPunch()
	{
		if(GS.isGoodToGOPunch == false && GS.curGameMode == GameMode.Punch)
		{
			_gameUI.ShowHelp(1);
		}
	}
	/// <summary>
	/// Input is dropped before the start and while the thief's kick plays.
	/// </summary>
	void ControlButtonsPunch(ButtonEventArgs arg)
	{
		if(!isStartGame)
			return;
		if(ThiefAnimTyp == AnimationType.Kick)
			return;
		switch(arg.Data)
		{
			case "PunchL":
					if(GS.isCanKick)
					{
						GS.isCanKick = false;
						PunchIndex = 1;
						_gameUI.punchIndex = PunchIndex;
						// A left punch only shows help step 2. GS.isGoodToGOPunch is set and help
						// step 3 shown only after a right punch.
						if(!GS.isGoodToGOPunch)
						{
							_gameUI.ShowHelp(2);
						}
						SetTimerValue(0, 1);
						SetTimerValue(1, 0);
						_gameUI.SetBar((int)BarIndex.L_Red, false);
						_gameUI.SetBar((int)BarIndex.R_Red, true);
						PunchAction = (int)PunchDirectory.Left;
					}
					else
					{
						HitPolish();
					}
					// Runs on success and on a miss alike: the pressed button is disabled and the
					// other one enabled, which forces alternation.
					arg.Container.GetComponent<Button>().enabled = false;
					arg.ExtraGameObject.GetComponent<Button>().enabled = true;
					_gameUI.SetPunchLine((int)PunchDirectory.Left);
				break;
				
			case "PunchR":
					if(GS.isCanKick)
					{
						PunchIndex = 0;
						if(!GS.isGoodToGOPunch)
						{
							GS.isGoodToGOPunch = true;
							_gameUI.ShowHelp(3);
						}
						GS.isCanKick = false;
						_gameUI.punchIndex = PunchIndex;
						SetTimerValue(0, 0);
						SetTimerValue(1, 1);
						_gameUI.SetBar((int)BarIndex.L_Red, true);
						_gameUI.SetBar((int)BarIndex.R_Red, false);
						PunchAction = (int)PunchDirectory.Right;
					}
					else
					{
						HitPolish();
					}
					arg.Container.GetComponent<Button>().enabled = false;
					arg.ExtraGameObject.GetComponent<Button>().enabled = true;
					_gameUI.SetPunchLine((int)PunchDirectory.Right);
				break;
		}
		// With reverse reset to false, PointerMovement flips it to true and MovePointer flips it
		// back, so the new movement first heads to -9.3.
		timer = 0;
		reverse = false;
		PointerMovement();
	}

	/// <summary>
	/// Shared by misses and idle timeouts. It hides thief object 2 and plays animation index 1 as
	/// Kick, which leads to the fall.
	/// </summary>
	void HitPolish()
	{
		CurFrameThief = 0;
		CurIndexThiefAnim = 1;
		_soundMngr.PlaySFX((int)FX_Index.Grunt, SFXThief);
		ThiefAnim[2].Obj.SetActive(false);
		ThiefAnimTyp = AnimationType.Kick;
	}
	
	/// <summary>
	/// The idle frames use a fixed 0.1 s rather than GS.ThiefAnimSpeed. Kick and Bounce play the
	/// whole array for the current index.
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
							if(CurIndexThiefAnim != 0)
							{
								ThiefAnim[CurIndexThiefAnim].Obj.SetActive(false);
							}
							CurIndexThiefAnim = 0;
							ThiefAnim[0].Obj.SetActive(true);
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
							yield return new WaitForSeconds(0.1f);
						break;
					
					case AnimationType.Kick:
					case AnimationType.Bounce:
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
							// Only the thief kick, index 1, starts the polish fall at its sixth
							// frame. A bounce, index 2, never does.
							if(CurFrameThief == 6 && CurIndexThiefAnim == 1)
							{
								CurFramePolish = 0;
								CurIndexPolishAnim = 3;
								_soundMngr.PlaySFX(12, SFXPolish);
								_soundMngr.PlaySFX(11, SFXThief);
								PolishAnimTyp = AnimationType.Fall;
							}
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
	
	/// <summary>
	/// A queued PunchAction is read only when the idle frames wrap. For example, with 8 idle frames
	/// at 0.1 s, a press can wait up to 0.8 s before the punch plays.
	/// </summary>
	IEnumerator PlayPolishAnimation()
	{
		while(true)
		{
			if(GS.CurGameState == GameState.Playing)
			{
				switch(PolishAnimTyp)
				{
					case AnimationType.Ideal:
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
								if(PunchAction != 0)
								{
									// Left and Right values are used directly as PolishAnim
									// indices. Index 3 is the fall.
									CurIndexPolishAnim = PunchAction;
									PolishAnimTyp = PunchAction == (int)PunchDirectory.Left ? AnimationType.LeftPunch : AnimationType.RightPunch;
									PunchAction = 0;
									yield return new WaitForSeconds(0f);
								}
								else
								{
									yield return new WaitForSeconds(GS.PolishAnimSpeed);
								}
								break;
							}
							CurFramePolish++;
							yield return new WaitForSeconds(GS.PolishAnimSpeed);
						break;
					
					case AnimationType.LeftPunch:
					case AnimationType.RightPunch:
					case AnimationType.Fall:
							PolishAnim[0].Obj.SetActive(false);
							PolishAnim[CurIndexPolishAnim].Obj.SetActive(true);
							if(CurFramePolish < PolishAnim[CurIndexPolishAnim].texture.Length)
							{
								PolishAnim[CurIndexPolishAnim].rend[0].material.mainTexture = PolishAnim[CurIndexPolishAnim].texture[CurFramePolish];
							}
							else
							{
								CurFramePolish = 0;
								PunchAction = 0;
								PolishAnimTyp = AnimationType.Ideal;
								// Finishing the fall, index 3, ends the game. Finishing a punch
								// returns the polish to idle.
								if(CurIndexPolishAnim == 3)
								{
									iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
									yield return new WaitForSeconds(0.1f);
									GS.CurGameState = GameState.GameOver;
									StartCoroutine(SetGameOver());
								}
								else
								{
									float wait = CurIndexPolishAnim == 3 ? 0.5f : 0f;
									yield return new WaitForSeconds(wait);
								}
								break;
							}
							// At punch frame 3 the score rises and the thief bounces with index 2.
							// The sounds are one of three clips from SadThief and one of four from
							// SadEnjoy.
							if(CurFramePolish == 3 && CurIndexPolishAnim != 3)
							{
								CurIndexThiefAnim = 2;
								CurFrameThief = 0;
								GS.Score++;
								GetComponent<GamePlay>().SetScoreData(0);
								int idx = Random.Range((int)FX_Index.SadThief, (int)FX_Index.SadThief + 3);
								_soundMngr.PlaySFX(idx, SFXPolish);
								idx = Random.Range((int)FX_Index.SadEnjoy, (int)FX_Index.SadEnjoy + 4);
								_soundMngr.PlaySFX(idx, SFXThief);
								ThiefAnimTyp = AnimationType.Bounce;
							}
							CurFramePolish++;
							yield return new WaitForSeconds(GS.PolishAnimSpeed);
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
		CurFrameThief = 0;
		CurFramePolish = 0;
		PunchAction = 0;
		timer = 0;
		ThiefAnimTyp = AnimationType.Ideal;
		PolishAnimTyp = AnimationType.Ideal;

		// A missing key reads as 0, so the first positive score is saved and submitted.
		if(GS.Score > PlayerPrefs.GetInt("HighScorePunch"))
		{
			PlayerPrefs.SetInt("HighScorePunch", GS.Score);
			GS.submitScore(GS.LEADERBOARDID_TUMMY,GS.Score);
		}

		if(GS.Fat < PlayerPrefs.GetInt("HighFatPunch"))
		{
			PlayerPrefs.SetInt("HighFatPunch", GS.Fat);
			GS.submitScore(GS.LEADERBOARDID_WEIGHT,PlayerPrefs.GetInt("HighFatPunch"));
		}
		if(PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial(Singleton<GoogleMobileAdsScript>.Me.gameOverAdID);
			yield return new WaitForSeconds(0.25f);
			GS.isFirstTimeAd = false;
		}
		Instantiate(UIScreen);
	}

	/// <summary>
	/// idx is the side opposite PunchIndex (0→1, 1→0). Its timer is set to 1 and the bar at L_Red +
	/// idx is cleared. The target set here is overwritten by MovePointer before use.
	/// </summary>
	void PointerMovement()
	{
		reverse = !reverse;
		isStartGame = true;
		int idx = PunchIndex < 1 ? 1 : 0;
		SetTimerValue(idx, 1);
		_gameUI.SetBar(idx + (int)BarIndex.L_Red, false);
		TimerObj[PunchIndex].transform.parent.GetComponent<Button>().enabled = true;
		target = reverse ? -7.23f : -9.3f;
		MovePointer();
		if(GS.curGameMode == GameMode.Punch)
		{
			// Yellow bars 1 and 2 are restarted on every call, but only in Punch mode.
			_gamePlay._YelloBarsTrigger[1].YellowBarMovement();
			_gamePlay._YelloBarsTrigger[2].YellowBarMovement();
		}
	}

	/// <summary>
	/// Moves the current side's pointer back and forth between x -7.23 and -9.3 at 1.5×
	/// GS.PointerSpeed, calling itself again through oncomplete.
	/// </summary>
	void MovePointer()
	{
		reverse = !reverse;
		target = reverse ? -7.23f : -9.3f;
		iTween.MoveTo(_gameUI.Pointers[PunchIndex+1], iTween.Hash("x", target, "speed", GS.PointerSpeed * 1.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "MovePointer", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Once the idle timer is past GS.IdealTime, timer progress updates are skipped.
	/// </summary>
	void SetTimerValue(int index, float val)
	{
		if(timer > GS.IdealTime)
		{
			return;
		}
		TimerObj[index].material.SetFloat("_Progress", val);
	}
	
	/// <summary>
	/// Counts idle time only while the game has started and the polish is idle. Any other polish
	/// state, and every press, resets it. With IdealTime 3, for example, 3 s without a punch calls
	/// HitPolish, which ends in the fall and game over.
	/// </summary>
	void Update ()
	{
		if(GS.CurGameState != GameState.Playing)
		{
			return;
		}
		if(PolishAnimTyp == AnimationType.Ideal && isStartGame)
		{
			timer += Time.deltaTime;
			if(timer > GS.IdealTime)
			{
				HitPolish();
				timer = 0;
			}
		}
		else
		{
			timer = 0;
		}
	}
}
