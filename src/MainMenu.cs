/*
 * Shows the main menu. Start resets the score, sets the MainMenu layer, finds the SoundManager on
 * GS and registers the ButtonEvents and SetHover observers. While GS.PlayCount is 0, the logo
 * zooms in with a camera shake. Later visits place the logo at full scale and slide it down. Kick
 * and punch slide the menu out, wait 1.9 s, set the mode and Playing state and load the Wait
 * scene. Settings waits for the slide-out, spawns UIScreens[0] and destroys the menu.
 */
using System.Collections;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class MainMenu : MonoBehaviour
{
	public GameObject[] UIScreens;
	public GameObject[] Childs;
	private SoundManager _soundMngr;

    private Vector3 LogoScale = new Vector3(9.88f, 3.87f, 1);
	void Start()
	{
        GS.Score = 0;
		GameEngine.CurrentLayer = "MainMenu";
		_soundMngr = GameObject.Find("GS").GetComponent<SoundManager>();

		NotificationCentre.AddObserver(this, "ButtonEvents");
        NotificationCentre.AddObserver(this, "SetHover");
        if (GS.PlayCount == 0)
        {
            // PlayCount is raised here so that later visits take the else branch.
            GS.PlayCount++;
            StartCoroutine(LogoAnimation(1));
        }
        else
        {
            Vector3 pos = Childs[0].transform.localPosition;
            pos.y = 8;
            pos.z = -1;
            // The logo starts at y 8, z -1 and full LogoScale, so LogoAnimation(2) only has to
            // slide it down to local y 2.95.
            Childs[0].transform.position = pos;
            Childs[0].transform.localScale = LogoScale;
            StartCoroutine(LogoAnimation(2));
        }
	}
    void SetHover(object extra)
    {
        ButtonEventArgs arg = (ButtonEventArgs)extra;
        // Data "1" turns the ExtraGameObject's renderer on; any other value turns it off.
        bool val = arg.Data == "1" ? true : false;
        arg.ExtraGameObject.GetComponent<Renderer>().enabled = val;
    }
	/// <summary>
	/// Every button plays SFX 0 first. Kick and punch start the slide-out without waiting on it and
	/// wait a fixed 1.9 s instead. Data that matches no case does nothing.
	/// </summary>
	IEnumerator ButtonEvents(object extra)
	{
        ButtonEventArgs arg = (ButtonEventArgs)extra;
        _soundMngr.PlaySFX(0);
		switch (arg.Data)
		{
		    case "punch":
                StartCoroutine(LogoAnimation(0));
                yield return new WaitForSeconds(1.9f);
                GS.curGameMode = GameMode.Punch;
                GS.CurGameState = GameState.Playing;
		        Application.LoadLevel("Wait");
		        break;
		    case "kick":
                StartCoroutine(LogoAnimation(0));
                yield return new WaitForSeconds(1.9f);
                GS.curGameMode = GameMode.Kick;
                GS.CurGameState = GameState.Playing;

		        Application.LoadLevel("Wait");
		        break;
            case "GC":
                Prime31.PlayGameServices.showLeaderboards();
		        break;
            case "share":
		        GS.SShare();
		        break;
		    case "setting":
				yield return StartCoroutine(LogoAnimation(0));
                Instantiate(UIScreens[0]);
				Destroy(gameObject);
		        break;
		}
	}
    /// <summary>
    /// 0 slides the logo to y 10, hides children 1 and 2, and drops child 3 to y -3. 1 tweens z to
    /// -1 and scale to LogoScale with a 0.3 s camera shake, shows children 1 and 2, raises child 3
    /// to 0, and plays SFX 1 after a further 0.7 s. 2 is the later-visit entry. Other values do
    /// nothing.
    /// </summary>
    IEnumerator LogoAnimation(int index)
    {
        switch (index)
        {
            case 0:
                iTween.MoveTo(Childs[0], iTween.Hash("y", 10, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
                yield return new WaitForSeconds(0.1f);
                Childs[1].SetActive(false);
                Childs[2].SetActive(false);
                iTween.MoveTo(Childs[3], iTween.Hash("y", -3, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
                break;
            case 1:
                iTween.MoveTo(Childs[0], iTween.Hash("Z", -1, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeInExpo));
                iTween.ScaleTo(Childs[0], iTween.Hash("scale", LogoScale, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeInExpo));
                iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.3f));
                yield return new WaitForSeconds(0.1f);
                Childs[1].SetActive(true);
                Childs[2].SetActive(true);
                iTween.MoveTo(Childs[3], iTween.Hash("y", 0, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
                yield return new WaitForSeconds(0.7f);
        		_soundMngr.PlaySFX (1);
                break;
            case 2:
                iTween.MoveTo(Childs[0], iTween.Hash("y", 2.95f, "z", -1, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
                yield return new WaitForSeconds(0.1f);
                Childs[1].SetActive(true);
                Childs[2].SetActive(true);
                iTween.MoveTo(Childs[3], iTween.Hash("y", 0, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
                break;
            case 3:
                break;
            default:
                break;
        }
    }
}
