/*
 * Stand-in for the iTween animation library: a small tweener written from the game's calls.
 * Each tween is a component on the object it moves, so it advances with game time every frame,
 * pauses with it and ends with it. MoveTo, ScaleTo and ShakePosition take the keys that the game
 * passes (x, y, z, scale, islocal, time or speed, easetype, looptype, oncomplete,
 * oncompletetarget; ignoretimescale is taken and has nothing to ignore here). Keys are matched
 * without regard to case. A tween ends exactly on its target; a new one of the same kind replaces
 * the running one.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
		easeInExpo,
		easeOutBack,
		easeInOutSine,
		easeOutBounce
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	private string kind;
	private Hashtable args;
	private Vector3 from, to;
	private bool isLocal;
	private float duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	/// <summary>
	/// Shakes by up to x and y for the time, then stands where it began.
	/// </summary>
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = true;
		}
	}

	private static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind == kind)
			{
				running.enabled = false;
				Destroy(running);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.from = tween.Current();
		tween.to = kind == "shake" ? Vector3.zero : args.ContainsKey("scale") ? (Vector3)args["scale"] : tween.from;
		tween.to = new Vector3(tween.Number("x", tween.to.x), tween.Number("y", tween.to.y), tween.Number("z", tween.to.z));
		tween.duration = args.ContainsKey("speed") ? Vector3.Distance(tween.from, tween.to) / tween.Number("speed", 1) : tween.Number("time", 1);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		if (kind == "shake")
		{
			float fade = 1 - t;
			Apply(from + new Vector3(UnityEngine.Random.Range(-1f, 1f) * to.x * fade, UnityEngine.Random.Range(-1f, 1f) * to.y * fade, 0));
		}
		else
		{
			Apply(Vector3.LerpUnclamped(from, to, Ease(t)));
		}
		if (t < 1)
		{
			return;
		}
		Apply(kind == "shake" ? from : to);
		if (args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong)
		{
			Vector3 turn = from;
			from = to;
			to = turn;
			elapsed = 0;
			return;
		}
		enabled = false;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"]);
		}
	}

	private float Number(string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private Vector3 Current()
	{
		return kind == "scale" ? transform.localScale : isLocal || kind == "shake" ? transform.localPosition : transform.position;
	}

	private void Apply(Vector3 value)
	{
		if (kind == "scale")
		{
			transform.localScale = value;
		}
		else if (isLocal || kind == "shake")
		{
			transform.localPosition = value;
		}
		else
		{
			transform.position = value;
		}
	}

	private float Ease(float t)
	{
		EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		switch (ease)
		{
			case EaseType.easeInExpo:
				return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
			case EaseType.easeOutBack:
				t -= 1;
				return t * t * (2.70158f * t + 1.70158f) + 1;
			case EaseType.easeInOutSine:
				return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f)
				{
					return 7.5625f * t * t;
				}
				if (t < 2 / 2.75f)
				{
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				}
				if (t < 2.5f / 2.75f)
				{
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return 1 - Mathf.Pow(2, -10 * t);
		}
	}
}
