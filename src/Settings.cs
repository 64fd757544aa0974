/*
 * Runs the settings panel. Start sets the Setting layer, takes GoogleInApps and SoundManager from
 * the GS object, registers for ButtonEvents, and picks the music and SFX icons from the stored
 * preferences before sliding the panel in. Buttons toggle music or sound effects, restore
 * purchases, buy the first GS.InAppIDs entry, or go back. Going back slides out, spawns
 * UIScreens[0] and destroys this panel. The icons pair as _textures 0 and 2 for music on and off,
 * and 1 and 3 for sound effects on and off.
 */
using System.Collections;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class Settings : MonoBehaviour
{
	public GameObject[] UIScreens, Childs;
	public Texture2D[] _textures;
	public Renderer Music,Sfx;
    private GoogleInApps googleInApps;
	private SoundManager _soundMnger;

	void Start()
	{
        GameEngine.CurrentLayer = "Setting";
        GameObject gs = GameObject.Find("GS");
        googleInApps = gs.GetComponent<GoogleInApps>();
		_soundMnger = gs.GetComponent<SoundManager>();
		NotificationCentre.AddObserver(this, "ButtonEvents");
		if (PlayerPrefs.GetInt ("Music") == 1) 
		{
			Music.material.mainTexture = _textures[0];
		}
		else
		{
			Music.material.mainTexture = _textures[2];
		}

		if (PlayerPrefs.GetInt ("SFX") == 1) 
		{
			Sfx.material.mainTexture = _textures[1];
		}
		else
		{
			Sfx.material.mainTexture = _textures[3];
		}
        StartCoroutine(ApplyEffect(1));
	}
	/// <summary>
	/// This is a plain method, so back does not wait; the delay and teardown happen inside
	/// ApplyEffect(0). Every button plays SFX 0 first.
	/// </summary>
	void ButtonEvents(object extra)
	{
        ButtonEventArgs arg = (ButtonEventArgs)extra;
		_soundMnger.PlaySFX(0);
		switch (arg.Data)
		{
		    case "back":
                StartCoroutine(ApplyEffect(0));
                break;
		    case "music":
		        SoundSetting(0);
                break;
		    case "sfx":
		        SoundSetting(1);
                break;
            case "restore":
                googleInApps.RestorePurchase();
                break;
            case "removeads":
                googleInApps.PurchaseItem(GS.InAppIDs[0]);
                break;
		}
	}
    /// <summary>
    /// Index 1 brings in children 2, 1 and 0, 0.2 s apart, and shows child 3 0.9 s after the last.
    /// Any other index slides all but the last child to y 8, hides the last, and after 1.2 s spawns
    /// UIScreens[0] and destroys this object.
    /// </summary>
    IEnumerator ApplyEffect(int index)
    {
        if (index == 1)
        {
            iTween.MoveTo(Childs[2], iTween.Hash("y", -0.45f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(Childs[1], iTween.Hash("y", 0, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(Childs[0], iTween.Hash("y", 3.5f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.9f);
            Childs[3].SetActive(true);
        }
        else
        {
            for (int i = 0; i < Childs.Length; i++)
            {
                if (i != Childs.Length - 1)
                    iTween.MoveTo(Childs[i], iTween.Hash("y", 8, "islocal", true, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
                else
                    Childs[i].SetActive(false);
            }

            yield return new WaitForSeconds(1.2f);
            Instantiate(UIScreens[0]);
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Index 0 flips music and any other index flips sound effects, each also swapping its icon and
    /// muting channel 0 or 1. The SFX check is greater than 0, so any positive stored value counts
    /// as on.
    /// </summary>
    void SoundSetting(int index)
    {
        if (index == 0)
        {
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                PlayerPrefs.SetInt("Music", 0);
                Music.material.mainTexture = _textures[2];
                _soundMnger.MuteAudio(0, true);
            }
            else
            {
                PlayerPrefs.SetInt("Music", 1);
                Music.material.mainTexture = _textures[0];
                _soundMnger.MuteAudio(0, false);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("SFX") > 0)
            {
                PlayerPrefs.SetInt("SFX", 0);
                Sfx.material.mainTexture = _textures[3];
                _soundMnger.MuteAudio(1, true);
            }
            else
            {
                PlayerPrefs.SetInt("SFX", 1);
                Sfx.material.mainTexture = _textures[1];
                _soundMnger.MuteAudio(1, false);
            }
        }
    }
}
