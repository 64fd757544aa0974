/*
 * The start: launches the game on the engine's stand-in and plays the host's part from commands
 * typed one a line, until "quit" or the end of the input:
 *   tap NAME       press and release on the active object NAME
 *   wait SECONDS   run the frames for that long, paced to the clock
 *   pause, resume  the app goes to the background, comes back
 *   offline, online  the network state
 *   show           the scene, the touch layer and each visible object with its place and text
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using IxlaVel.Gaming.Engine;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Launch();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
			float seconds;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "quit":
					return;
				case "tap":
					if (!Scenes.Tap(argument))
					{
						Console.WriteLine("There is no active object named \"" + argument + "\".");
					}
					break;
				case "wait":
					if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						Wait(seconds);
					}
					else
					{
						Console.WriteLine("wait takes a number of seconds.");
					}
					break;
				case "pause":
				case "resume":
					Host.ApplicationPause(words[0] == "pause");
					break;
				case "offline":
				case "online":
					Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("Commands: tap NAME, wait SECONDS, pause, resume, offline, online, show, quit.");
					break;
			}
		}
	}

	/// <summary>
	/// Runs the frames for that long, each no sooner than the clock reaches it.
	/// </summary>
	static void Wait(float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		int frames = (int)Math.Round(seconds / Host.FrameTime);
		for (int i = 1; i <= frames; i++)
		{
			Host.Step();
			int ahead = (int)(i * Host.FrameTime * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0)
			{
				Thread.Sleep(ahead);
			}
		}
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", layer " + GameEngine.CurrentLayer);
		foreach (GameObject go in Host.Objects)
		{
			Renderer renderer = go.GetComponent<Renderer>();
			if (!go.activeInHierarchy || renderer == null || !renderer.enabled)
			{
				continue;
			}
			Rect rect = GameEngine.GetBoundingRect(go.transform, Camera.main, new Rect());
			if (rect.xMax < 0 || rect.yMax < 0 || rect.xMin > Screen.width || rect.yMin > Screen.height)
			{
				continue;
			}
			exSpriteFont font = go.GetComponent<exSpriteFont>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			string text = font != null ? font.text : mesh != null ? mesh.text : null;
			Console.WriteLine("  " + go.name + " " + rect + (text == null ? string.Empty : " \"" + text.Replace("\n", "\\n") + "\""));
		}
	}
}
