/*
 * Runs the in-game HUD: score and fat counts, the bars and pointers for each mode, hit lines and a
 * tap tutorial. Start sets the Base layer, clears the stored Pause flag, loads the fat value,
 * finds the SoundManager on the GS object and registers the ButtonEvents and PauseGame observers
 * before sliding the HUD in. Update copies GS.Score and GS.Fat into the text each frame until the
 * state becomes GameOver. PauseGame flips between paused and playing on the stored flag. The
 * public ShowHelp, SetBar and SetPunchLine update the tutorial, bars and hit lines on request.
 */
using System.Collections;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class GameUI : MonoBehaviour
{
    public GameObject[] AnimObjs;
    public GameObject UIScreen;
    public GameObject[] Childs;
    public GameObject[] Pointers;
    public Transform[] PunchLine;
    public exSpriteFont Score, Fat, ScoreText,HelpText, PointerText;

    public Renderer Sfx;
    public Texture2D[] _textures;
    
    private SoundManager _soundMnger;

    /// <summary>
    /// Holds the last tutorial step ShowHelp acted on (0, 1 or 2). When play resumes in punch mode,
    /// PauseGame shows that step again.
    /// </summary>
    private int HelpIndex;

    /// <summary>
    /// SetStartEffect reads this to pick the red bars in punch mode: below 0 shows both, 0 shows
    /// only the left, and 1 or more shows only the right. It stays -1, so both show, unless it is
    /// set before Start runs.
    /// </summary>
    [HideInInspector]
    public int punchIndex = -1;

    void Start()
    {
		GameEngine.CurrentLayer = "Base";
		// Clearing Pause makes the first PauseGame notification take the pausing branch.
		PlayerPrefs.SetInt("Pause", 0);
       
        ScoreText.text = GS.curGameMode == GameMode.Kick ? "Kicks" : "Punches";
        
        // GS.Fat starts from the saved HighFatPunch value in both modes; it is 0 if that value was
        // never saved.
        GS.Fat = PlayerPrefs.GetInt("HighFatPunch");
        Fat.text = GS.Fat.ToString();

        _soundMnger = GameObject.Find("GS").GetComponent<SoundManager>();

		NotificationCentre.AddObserver(this, "ButtonEvents");
        NotificationCentre.AddObserver(this, "PauseGame");

        // Childs[0] is the backdrop that PauseGame shows while paused, so it starts hidden.
        Childs[0].SetActive(false);
        SetStartEffect();
    }
    /// <summary>
    /// Steps 0 (kick) and 1 and 2 (punch) act only while that mode's isGoodToGO flag is false, and
    /// each records itself in HelpIndex. Step 3 always hides the tutorial group and pointer text,
    /// and it leaves HelpIndex unchanged so resuming can show the earlier step again.
    /// </summary>
    public void ShowHelp(int index)
    {
        switch (index)
        {
            case 0:
                if (!GS.isGoodToGOKick)
                {
                    HelpIndex = index;
                    Childs[13].SetActive(true);
					Childs[14].transform.localPosition = new Vector3(Childs[14].transform.localPosition.x,0.6f,-5);
					Childs[15].GetComponent<Renderer>().enabled = true;
                    PointerText.text = "Tap Here";
                    // The ping-pong loop moves Childs[14] from local y 0.6 to 0 and back, one
                    // second each way, until it is stopped.
                    iTween.MoveTo(Childs[14], iTween.Hash("y", 0f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
                }
                break;
            case 1:
                if (!GS.isGoodToGOPunch)
                {
                    HelpIndex = index;
                    Childs[13].SetActive(true);
                    Childs[14].transform.localPosition = new Vector3(-3f,-4f, -5);
					Childs[15].transform.localEulerAngles = new Vector3(0,0,-90);
					Childs[15].GetComponent<Renderer>().enabled = true;
                    PointerText.text = "Tap Here";
                    // Step 1 turns the pointer to -90 degrees and swings its holder between local
                    // x -3 and -3.45.
                    iTween.MoveTo(Childs[14], iTween.Hash("x", -3.45f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
					
                }
                break;
            case 2:
                if (!GS.isGoodToGOPunch)
                {
                    HelpIndex = index;
					// Step 1's looping tween is stopped first so it no longer moves Childs[14]
					// once the holder is placed at x 2.5. The loop then moves Childs[15] between
					// local x 0.35 and 1.2 at 90 degrees.
					iTween.Stop(Childs[14]);
					Childs[14].transform.localPosition = new Vector3(2.5f,-4f,-5);
					Childs[15].transform.localPosition = new Vector3(0.35f,0.12f,0);
					Childs[15].transform.localEulerAngles = new Vector3(0,0,90);
                    PointerText.text = "Now Tap Here";
                    iTween.MoveTo(Childs[15], iTween.Hash("x", 1.2f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
                }
                break;
            case 3:
                Childs[13].SetActive(false);
				Childs[15].GetComponent<Renderer>().enabled = false;
				PointerText.text = string.Empty;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The HUD slides in while the bars are set. Childs[9] shows only in kick mode, and the red
    /// bars show in punch mode as punchIndex chooses.
    /// </summary>
    void SetStartEffect()
    {
        StartCoroutine(ApplyEffect(1));
        if (GS.curGameMode == GameMode.Kick)
        {
            Childs[9].SetActive(true);
            Childs[(int)BarIndex.L_Red].SetActive(false);
            Childs[(int)BarIndex.R_Red].SetActive(false);
        }
        else
        {
            Childs[9].SetActive(false);
            if (punchIndex < 0)
            {
                Childs[(int)BarIndex.L_Red].SetActive(true);
                Childs[(int)BarIndex.R_Red].SetActive(true);
            }
            else if (punchIndex < 1)
            {
                Childs[(int)BarIndex.L_Red].SetActive(true);
                Childs[(int)BarIndex.R_Red].SetActive(false);
            }
            else
            {
                Childs[(int)BarIndex.L_Red].SetActive(false);
                Childs[(int)BarIndex.R_Red].SetActive(true);
            }
        }
    }
    /// <summary>
    /// index is a Childs index, and the matching pointer is at index - 9, so 9 pairs with
    /// Pointers[0] and 10 with Pointers[1]. Hiding a bar also moves its pointer to a random local x
    /// between -8.9 and -7.5 and keeps its y and z. On hide, an index below 9 gives a negative
    /// pointer index and throws.
    /// </summary>
    public void SetBar(int index, bool val)
    {
        Childs[index].SetActive(val);
        if (!val)
        {
            Vector3 _pos = Pointers[index - 9].transform.localPosition;
            _pos.x = Random.Range(-8.9f, -7.5f);
            Pointers[index - 9].transform.localPosition = _pos;
        }
    }
    /// <summary>
    /// Every notification plays SFX 0 first, even when Data matches no case. Home hides each direct
    /// child of every AnimObjs entry, waits for the slide-out, toggles music and spawns UIScreen.
    /// </summary>
    IEnumerator ButtonEvents(object extra)
    {
        _soundMnger.PlaySFX(0);
        ButtonEventArgs arg = (ButtonEventArgs)extra;
        switch (arg.Data)
        {
            case "Home":
                foreach (var item in AnimObjs)
                {
                    foreach (Transform child in item.transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                yield return StartCoroutine(ApplyEffect(0));
				
                SoundSetting(0);
                Instantiate(UIScreen);
                break;
            case "Replay":
                yield return StartCoroutine(ApplyEffect(0));
                
                // Score, Fat and state are reset after the slide-out coroutine returns, which is
                // 0.1 s in, and music is toggled before the Wait scene loads.
                GS.Score = 0;
				GS.Fat = 100;
				GS.CurGameState = GameState.Playing;
				
                SoundSetting(0);

                Application.LoadLevel("Wait");
                break;
            case "Music":
                SoundSetting(0);
                break;
            case "SFX":
                SoundSetting(1);
                break;
            default:
                break;
        }
    }
	
	/// <summary>
	/// PunchLine and Pointers share indices. The line takes its pointer's current x, keeps its own
	/// y and z, and hides 0.5 s later. Each call starts its own timer, so a second call within 0.5
	/// s is hidden early by the first timer.
	/// </summary>
	public void SetPunchLine(int index)
	{
		PunchLine[index].GetComponent<Renderer>().enabled = true;
		Vector3 pos = PunchLine[index].localPosition;
		pos.x = Pointers[index].transform.localPosition.x;
		PunchLine[index].localPosition = pos;
		StartCoroutine(MakeDisAppearLine(index));
	}
    IEnumerator MakeDisAppearLine(int index)
    {
        yield return new WaitForSeconds(0.5F);
        PunchLine[index].GetComponent<Renderer>().enabled = false;
    }
    /// <summary>
    /// Index 1 slides HUD children 4, 5 and 12 in. Any other index slides them out to y 8, 8 and
    /// 12. Punch mode also moves children 6 and 7 (in to y 0 for index 1, out to y -8 for index 0).
    /// Kick mode moves child 8 in to 1.5 for index 1 and to -4 otherwise. ignoretimescale keeps the
    /// tweens running at any time scale. The coroutine ends 0.1 s after starting the one-second
    /// tweens.
    /// </summary>
    IEnumerator ApplyEffect(int index)
    {
        if (index == 1)
		{
            iTween.MoveTo(Childs[4], iTween.Hash("y", 4.3f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
            iTween.MoveTo(Childs[5], iTween.Hash("y", 0f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
			iTween.MoveTo(Childs[12], iTween.Hash("y", 0f, "islocal", true, "time", 1,"easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
		}
        else
		{
            iTween.MoveTo(Childs[4], iTween.Hash("y", 8f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
            iTween.MoveTo(Childs[5], iTween.Hash("y", 8f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
			iTween.MoveTo(Childs[12], iTween.Hash("y", 12f, "islocal", true, "time", 1,"easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
		}

        if (GS.curGameMode == GameMode.Punch)
        {
            if (index == 1)
            {
                iTween.MoveTo(Childs[6], iTween.Hash("y", 0f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
                iTween.MoveTo(Childs[7], iTween.Hash("y", 0f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
            }
            else if (index == 0)
            {
                iTween.MoveTo(Childs[6], iTween.Hash("y", -8f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
                iTween.MoveTo(Childs[7], iTween.Hash("y", -8f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
            }
        }
        else
        {
            if (index == 1)
                iTween.MoveTo(Childs[8], iTween.Hash("y", 1.5f, "islocal", true, "time", 1f, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
            else
                iTween.MoveTo(Childs[8], iTween.Hash("y", -4f, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true));
        }
        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// On every press the SFX icon texture is refreshed from the SFX preference. The pressed
    /// button's Layer[0] is then switched to Pause or Base to follow the current layer.
    /// </summary>
    IEnumerator PauseGame(object extra)
	{
        ButtonEventArgs arg = (ButtonEventArgs)extra;
		if(PlayerPrefs.GetInt("SFX") == 1)
		{
			Sfx.material.mainTexture = _textures[0];
		}
		else
		{
			Sfx.material.mainTexture = _textures[1];
		}

        _soundMnger.PlaySFX(0);
        // The stored Pause flag decides the direction, not GS.CurGameState: 0 pauses and any other
        // value resumes.
        if (PlayerPrefs.GetInt("Pause") == 0)
        {
            GameEngine.CurrentLayer = "Pause";
            
            ShowHelp(3);
            // Pausing and resuming each call SoundSetting(0) once, so music flips on pause and
            // flips back on resume.
            SoundSetting(0);
            GS.CurGameState = GameState.Pause;
            arg.Container.GetComponent<Button>().Layer[0] = "Pause";
            PlayerPrefs.SetInt("Pause", 1);
            if (GS.curGameMode == GameMode.Kick)
            {
                iTween.Pause(Pointers[0]);
                Childs[9].SetActive(false);
            }
            else
            {
                iTween.Pause(Pointers[(int)PunchDirectory.Left]);
                iTween.Pause(Pointers[(int)PunchDirectory.Right]);
                Childs[(int)BarIndex.L_Red].SetActive(false);
                Childs[(int)BarIndex.R_Red].SetActive(false);
            }

            Childs[0].SetActive(true);
            // Children 1 to 3 appear 0.1 s apart. Resuming hides them in reverse order, 3 down to
            // 1, at the same pace.
            for (int i = 1; i < 4; i++)
            {
                Childs[i].SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            GS.CurGameState = GameState.Playing;
            GameEngine.CurrentLayer = "Base";
            SoundSetting(0);
            arg.Container.GetComponent<Button>().Layer[0] = "Base";
            PlayerPrefs.SetInt("Pause", 0);
            for (int i = 3; i > 0; i--)
            {
                Childs[i].SetActive(false);
                yield return new WaitForSeconds(0.1f);
            }
            if (GS.curGameMode == GameMode.Kick)
            {
                // Resuming in kick mode restarts tutorial step 0. Punch mode reshows the step
                // stored in HelpIndex. Both apply only while the mode's isGoodToGO flag is false.
                if (!GS.isGoodToGOKick)
                {
                    ShowHelp(0);
                }
                iTween.Resume(Childs[(int)BarIndex.R_Red]);
                iTween.Resume(Pointers[0]);
                Childs[9].SetActive(true);
            }
            else
            {
                if (!GS.isGoodToGOPunch)
                {
                    ShowHelp(HelpIndex);
                }
                iTween.Resume(Pointers[(int)PunchDirectory.Left]);
                iTween.Resume(Pointers[(int)PunchDirectory.Right]);
                Childs[(int)BarIndex.L_Red].SetActive(true);
                Childs[(int)BarIndex.R_Red].SetActive(true);
            }

            Childs[0].SetActive(false);
        }
	}
    /// <summary>
    /// While the state is GameOver, this hides the score and every child again each frame.
    /// </summary>
    void Update()
    {
        if (GS.CurGameState == GameState.GameOver)
        {
            Score.gameObject.SetActive(false);
            foreach (var item in Childs)
            {
                item.SetActive(false);
            }
        }
        else
        {
            Score.text = GS.Score.ToString();
            Fat.text = GS.Fat.ToString();
        }


    }
    /// <summary>
    /// Each call flips one stored preference, and a missing key reads as 0, so the first toggle
    /// turns it on. It then mutes or unmutes SoundManager channel 0 for music, or channel 1 for any
    /// other index. Only the sound-effects branch swaps the icon: _textures[0] for on, [1] for off.
    /// </summary>
    void SoundSetting(int index)
    {
        if (index == 0)
        {
            if (PlayerPrefs.GetInt("Music", 0) == 1)
            {
                PlayerPrefs.SetInt("Music", 0);
                _soundMnger.MuteAudio(0, true);
            }
            else
            {
                PlayerPrefs.SetInt("Music", 1);
                _soundMnger.MuteAudio(0, false);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("SFX", 0) == 1)
            {
                PlayerPrefs.SetInt("SFX", 0);
				Sfx.material.mainTexture = _textures[1];
                _soundMnger.MuteAudio(1, true);
            }
            else
            {
                PlayerPrefs.SetInt("SFX", 1);
				Sfx.material.mainTexture = _textures[0];
                _soundMnger.MuteAudio(1, false);
            }
        }
    }
}
