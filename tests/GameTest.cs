/*
 * Each test starts as a fresh process would: every static of the game, the stand-ins and the start
 * back at its first value, fresh PlayerPrefs, and the printed output captured. A test fails when
 * a script threw.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;
	private readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		File.Delete(prefs);
		Console.SetOut(output);
		Restart();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Everything printed since the last call.
	/// </summary>
	protected string Output()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// A new launch with the PlayerPrefs kept.
	/// </summary>
	protected void Restart()
	{
		foreach (Assembly assembly in new[] { typeof(GS).Assembly, typeof(Host).Assembly, typeof(Scenes).Assembly })
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (!type.ContainsGenericParameters)
				{
					Reset(type);
				}
			}
		}
		Reset(typeof(Singleton<GoogleMobileAdsScript>));
		PlayerPrefs.FilePath = prefs;
	}

	private static void Reset(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (!field.IsLiteral && !field.IsInitOnly)
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}
		if (type.TypeInitializer != null)
		{
			DynamicMethod rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			((Action)rerun.CreateDelegate(typeof(Action)))();
		}
	}

	protected static void Run(float seconds) { Host.Run(seconds); }

	protected static void Tap(string name)
	{
		Assert.True(Scenes.Tap(name), "no active " + name);
	}

	protected static GameObject Find(string name)
	{
		return Host.Objects.FindLast(go => go.name == name);
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<exSpriteFont>().text;
	}

	protected static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	/// <summary>
	/// Taps the button while the pointer is in its yellow bar.
	/// </summary>
	protected static void TapInBar(string button)
	{
		RunUntil(() => GS.isCanKick, 10);
		Host.Step();
		Tap(button);
	}

	protected static void TapOutsideBar(string button)
	{
		RunUntil(() => !GS.isCanKick, 10);
		Tap(button);
	}

	/// <summary>
	/// Launches, taps the mode on the main menu and runs until the game is ready to be played.
	/// </summary>
	protected static void Play(string mode)
	{
		Scenes.Launch();
		Run(1);
		Tap(mode);
		Run(5);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	/// <summary>
	/// Runs frames until the condition holds, for at most that long.
	/// </summary>
	protected static void RunUntil(Func<bool> condition, float seconds)
	{
		for (int i = 0; !condition(); i++)
		{
			Assert.True(i * Host.FrameTime < seconds, "timed out");
			Host.Step();
		}
	}
}
