/*
 * Applies the per-score side effects shared by both play modes. Start enables either the kick or
 * the punch controller, based on GS.curGameMode. SetScoreData is called by those controllers with
 * index 1 from kick and index 0 from punch, at start and after each point. It shrinks the yellow
 * bar triggers, lowers GS.Fat at a rate tied to the current Fat level, and swaps thief textures
 * when Fat lands on 90 or 70.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour
{
	private KickAnimController _kickContr;
	private PunchAnimController _punchContr;
	
	public ExtraTexture[] ThiefTexture;
	public TriggerController[] _YelloBarsTrigger;

	/// <summary>
	/// One flag for all bars: once any bar reaches its floor, none of them shrinks again.
	/// </summary>
	private bool isCanScale = true;
	
	void Awake()
	{
		_kickContr = GetComponent<KickAnimController>();
		_punchContr = GetComponent<PunchAnimController>();
	}
	
	void Start ()
	{
		if(GS.curGameMode == GameMode.Kick)
		{
			GetComponent<KickAnimController>().enabled = true;
			GetComponent<PunchAnimController>().enabled = false;
		}
		else
		{
			GetComponent<KickAnimController>().enabled = false;
			GetComponent<PunchAnimController>().enabled = true;
		}
	}

	/// <summary>
	/// The modulo tests also pass for a score of 0, so a call made at start with score 0 already
	/// shrinks the bars.
	/// </summary>
	public void SetScoreData(int index)
	{
		if(GS.Score % 5 == 0)
		{
			if(index == 1)
			{
				SetYelloBarScale(0);
				_YelloBarsTrigger[0].IncreaseSpeed();
			}
			else
			{
				SetYelloBarScale(1);
				SetYelloBarScale(2);
			}
		}

		// At most one branch runs per call. For example, Score 30 with Fat 95 takes the first
		// branch, and Score 12 with Fat 80 takes the second.
		if(GS.Score % 6 == 0 && GS.Fat > 90)
		{
			GS.Fat--;
		}
		else
		if(GS.Fat > 70 && GS.Score % 12 == 0)
		{
			GS.Fat--;
		}
		else
		if(GS.Score % 20 == 0)
		{
			GS.Fat--;
		}

		// Runs after the Fat update and tests exact values, so the texture is reapplied on every
		// call while Fat stays at 90 or 70.
		if(GS.Fat == 90)
		{
			if(index == 0)
			{
				SetTexture(0);
			}
			else
			{
				SetTexture(2);
			}
		}
		else
		if(GS.Fat == 70)
		{
			if(index == 0)
			{
				SetTexture(1);
			}
			else
			{
				SetTexture(3);
			}
		}
	}
	/// <summary>
	/// Example for bar 0: y 0.5 goes to 0.368, then to 0.236, and the next call (0.236 is not above
	/// 0.25) clears isCanScale. The scale is written back even when unchanged.
	/// </summary>
	void SetYelloBarScale(int index)
	{
		Vector3 v3 = _YelloBarsTrigger[index].transform.localScale;
		if(isCanScale)
		{
			if(index == 0)
			{
				if (v3.y > 0.25f)
				{
					v3.y -= 0.132f;
				}
				else
				{
					isCanScale = false;
				}
			}
			else
			{
				if (v3.y > 0.3f)
				{
					v3.y -= 0.12f;
				}
				else
				{
					isCanScale = false;
				}
			}
		}
		_YelloBarsTrigger[index].transform.localScale = v3;
	}

	public void SetTexture(int index)
	{
		if(GS.curGameMode == GameMode.Kick)
		{
			_kickContr.ThiefAnim[1].texture = ThiefTexture[index].texture;
			// The thief texture comes from offset index+5 in the idle frame array in kick mode,
			// and from offset index+7 in punch mode.
			_kickContr.ThiefAnim[0].Obj.GetComponent<Renderer>().material.mainTexture = _kickContr.ThiefAnim[0].texture[index+5];
		}
		else
		{
			_punchContr.ThiefAnim[2].texture = ThiefTexture[index].texture;
			_punchContr.ThiefAnim[0].Obj.GetComponent<Renderer>().material.mainTexture = _punchContr.ThiefAnim[0].texture[index+7];
		}
	}
}
