/*
 * Builds in code what the game's scenes and prefabs hold in the engine, fills each script's
 * inspector fields as its code reads them, registers the scenes "MainMenu", "Wait" and
 * "GamePlay" and loads "MainMenu". Art and sound are blank, named placeholders. The tests launch
 * the game through this class too.
 */
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using TapjoyUnity.Internal;
using UnityEngine;

/// <summary>
/// Builds every scene and prefab of the game from the small builders at the end; the three prefab
/// fields below connect screens that lead to one another.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Assigned in Launch; the screen builders and GamePlayScene copy these into UIScreen and
	/// UIScreens fields, so each gets whatever is assigned when it runs.
	/// </summary>
	public static GameObject MainMenuPrefab, SettingsPrefab, GameOverPrefab;

	/// <summary>
	/// Makes the prefabs, registers the scenes and loads "MainMenu".
	/// </summary>
	public static void Launch()
	{
		MainMenuPrefab = Host.Prefab(MainMenuScreen);
		SettingsPrefab = Host.Prefab(SettingsScreen);
		GameOverPrefab = Host.Prefab(GameOverScreen);
		// MainMenuScreen fills UIScreens from SettingsPrefab, which this call has not yet assigned
		// when that builder is passed to Host.Prefab, so the main-menu prefab's list is set again
		// now that the settings prefab exists. SettingsScreen and GameOverScreen need no such
		// step, since MainMenuPrefab is assigned before they are passed in.
		MainMenuPrefab.GetComponent<MainMenu>().UIScreens = new[] { SettingsPrefab };
		Host.RegisterScene("MainMenu", MainMenuScene);
		// The Wait scene is one 4 by 1 visible object at the origin carrying WaitSecne, named
		// after that script.
		Host.RegisterScene("Wait", () => Make("WaitSecne", null, 0, 0, 4, 1).AddComponent<WaitSecne>());
		Host.RegisterScene("GamePlay", GamePlayScene);
		// Loading comes after the assignments above, so MainMenuScene, which builds its menu with
		// MainMenuScreen, copies a settings prefab that is already set.
		Host.LoadScene("MainMenu");
	}

	/// <summary>
	/// Presses and releases, a frame each, at the screen centre of the newest active object of that
	/// name, as a finger would. False when there is none.
	/// </summary>
	public static bool Tap(string name)
	{
		// The Renderer condition is needed because GetBoundingRect below reads the renderer's
		// bounds; objects made by Group have none and cannot be tapped. A disabled renderer does
		// not exclude an object here, unlike in Program.Show, so an active but hidden object such
		// as KickHover can still be tapped.
		GameObject target = Host.Objects.FindLast(go => go.name == name && go.activeInHierarchy && go.GetComponent<Renderer>() != null);
		if (target == null)
		{
			return false;
		}
		// An empty Rect adds no margin, so the point is the centre of the object's own screen
		// rectangle: one from (100, 50) that is 200 wide and 80 tall gives (200, 90).
		Vector2 point = GameEngine.GetBoundingRect(target.transform, Camera.main, new Rect()).center;
		// Press and release take separate frames because _IxlaVelInput gives TouchDown only in the
		// frame of the press and TouchUp only in that of the release, so each is seen in its own
		// Step.
		Host.Pointer(point, true);
		Host.Step();
		Host.Pointer(point, false);
		Host.Step();
		return true;
	}

	#region Scenes

	/// <summary>
	/// Builds the camera, the GS object that holds the game-wide scripts and the weight pop-up,
	/// then the menu; camera, GS and pop-up each carry DontDestroyOnLoad.
	/// </summary>
	static void MainMenuScene()
	{
		GameObject camera = new GameObject("Main Camera");
		// The MainCamera tag is what makes Camera.main return this camera, and Tap and
		// Program.Show both project through Camera.main.
		camera.tag = "MainCamera";
		// Ten units back on z, so objects that Group places at z 0 are in front of it.
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<DontDestroyOnLoad>();

		// A visible 1.6 by 0.5 object at the top left, whose TextMesh holds the frame rate.
		GameObject gs = Make("GS", null, -7.9f, 4.6f, 1.6f, 0.5f);
		gs.AddComponent<GS>();
		// Effects play through an AudioSource on GS itself and music through one on the BGMusic
		// child, so each has its own source.
		SoundManager sound = gs.AddComponent<SoundManager>();
		sound.SFXAudio = gs.AddComponent<AudioSource>();
		sound.BGAudio = Group("BGMusic", gs.transform, 0, 0).AddComponent<AudioSource>();
		sound.BGAudio.clip = new AudioClip("music");
		List<AudioClip> clips = new List<AudioClip>();
		// Blank clips that carry only these names, in this order, into SFXClips.
		foreach (string clip in new[] { "button", "logo", "hit", "sad_thief_1", "sad_thief_2", "sad_thief_3", "sad_enjoy_1", "sad_enjoy_2", "sad_enjoy_3", "sad_enjoy_4", "grunt", "swing", "fall" })
		{
			clips.Add(new AudioClip(clip));
		}
		sound.SFXClips = clips.ToArray();
		gs.AddComponent<GoogleInApps>();
		// GoogleMobileAdsScript reports ad results with SendMessage, which reaches only scripts on
		// its own object, so it has to sit beside GS.
		gs.AddComponent<GoogleMobileAdsScript>();
		gs.AddComponent<DontDestroyOnLoad>();
		gs.AddComponent<IxlaVelInput>();
		// _FPSCounter finds a TextMesh on its own object in Start and writes the rate into it each
		// half second, so a counter of that kind needs this component beside it.
		gs.AddComponent<TextMesh>();
		gs.AddComponent<FPSCounter>();
		gs.AddComponent<TapjoyUnityInit>();

		GameObject popUp = Group("WeightPopUp", null, 0, -8);
		popUp.AddComponent<DontDestroyOnLoad>();
		Make("PopUpBack", popUp.transform, 0, 0, 8, 4);
		Text("TextGain", popUp.transform, 0, 0.5f);
		// On the PopUp layer, so by GameEngine's rule this button reacts only while CurrentLayer
		// is "PopUp", never together with buttons of other layers.
		MakeButton("WeightOK", popUp.transform, 0, -1.2f, "PopUp", "HideWeightPopUp", string.Empty);

		// The same builder as the main-menu prefab; once Launch has run, SettingsPrefab is set, so
		// this copy's UIScreens holds it.
		MainMenuScreen();
	}

	/// <summary>
	/// Builds the HUD under GameUI, the two animation controllers under GamePlay and the three
	/// pointer tracks, handing each the objects it uses.
	/// </summary>
	static void GamePlayScene()
	{
		GameObject ui = new GameObject("GameUI");
		GameUI gameUI = ui.AddComponent<GameUI>();
		Transform hud = ui.transform;

		GameObject overlay = Group("PauseOverlay", hud, 0, 0);
		Make("PauseShade", overlay.transform, 0, 0, 17.8f, 10);
		Button home = MakeButton("Home", overlay.transform, -3, 1, "Pause", "ButtonEvents", "Home");
		Button replay = MakeButton("Replay", overlay.transform, 3, 1, "Pause", "ButtonEvents", "Replay");
		GameObject soundButtons = Group("SoundButtons", overlay.transform, 0, -1.5f);
		MakeButton("Music", soundButtons.transform, -1.5f, 0, "Pause", "ButtonEvents", "Music");
		// GameUI gets the SFX button's renderer and, on the next line, its art in on, off order.
		gameUI.Sfx = MakeButton("SFX", soundButtons.transform, 1.5f, 0, "Pause", "ButtonEvents", "SFX").GetComponent<Renderer>();
		gameUI._textures = new[] { Art("sfx_on"), Art("sfx_off") };

		GameObject topBar = Group("TopBar", hud, 0, 8);
		gameUI.ScoreText = Text("ScoreText", topBar.transform, -7, 0);
		gameUI.Score = Text("Score", topBar.transform, -5, 0);
		// Setting the scale back to one after MakeButton makes the pause button a 1 by 1 square
		// instead of 2.4 by 1.2.
		MakeButton("Pause", topBar.transform, 8.2f, 0, "Base", "PauseGame", string.Empty).transform.localScale = Vector3.one;
		GameObject fatPanel = Group("FatPanel", hud, 0, 8);
		gameUI.Fat = Text("Fat", fatPanel.transform, 5.8f, 4.3f);

		GameObject punchLPanel = Group("PunchLPanel", hud, 0, -8);
		GameObject punchRPanel = Group("PunchRPanel", hud, 0, -8);
		// With no function these get no click event; each acts only through the DownEvent added
		// below.
		Button punchL = MakeButton("PunchL", punchLPanel.transform, -5, -3.5f, "Base", null, null);
		Button punchR = MakeButton("PunchR", punchRPanel.transform, 5, -3.5f, "Base", null, null);
		// Each punch button's down event carries the other punch button as its extra object,
		// PunchL with PunchR and PunchR with PunchL, so the ControlButtonsPunch call gets both
		// sides.
		punchL.DownEvent.Add(Event("ControlButtonsPunch", "PunchL", punchR.gameObject));
		punchR.DownEvent.Add(Event("ControlButtonsPunch", "PunchR", punchL.gameObject));
		GameObject kickPanel = Group("KickPanel", hud, 0, -4);
		MakeButton("Kick", kickPanel.transform, 0, -5, "Base", null, null).DownEvent.Add(Event("ControlButtons", "Kick", null));

		GameObject kickPointer, leftPointer, rightPointer;
		TriggerController kickBar, leftBar, rightBar;
		// The bars land at x 0, -4 and 4. For Kick the group at 9.15 with middle -9.15 puts the
		// bar at 0, L and R at -1.8 and 1.8 and the pointer at 9.15 - 11.75 = -2.6; for Left the
		// group at 4.265 with middle -8.265 puts the bar at -4, L and R at -4.9 and -3.1 and the
		// pointer at -5.035.
		GameObject kickTrack = Track("Kick", hud, 9.15f, -11.75f, 1.8f, 1.2f, out kickPointer, out kickBar);
		GameObject leftTrack = Track("Left", hud, 4.265f, -9.3f, 0.9f, 1, out leftPointer, out leftBar);
		GameObject rightTrack = Track("Right", hud, 12.265f, -9.3f, 0.9f, 1, out rightPointer, out rightBar);
		// Kick, left and right keep this order here, in PunchLine and in _YelloBarsTrigger, so one
		// index names the same track in all three.
		gameUI.Pointers = new[] { kickPointer, leftPointer, rightPointer };
		// FindChild looks for the name Track gives its line, the side plus "Line"; any other name
		// would leave null in the array.
		gameUI.PunchLine = new[] { kickTrack.transform.FindChild("KickLine"), leftTrack.transform.FindChild("LeftLine"), rightTrack.transform.FindChild("RightLine") };

		GameObject infoPanel = Group("InfoPanel", hud, 0, 12);
		gameUI.HelpText = Text("HelpText", infoPanel.transform, 0, 2.6f);
		GameObject help = Group("Help", hud, 0, -2);
		GameObject hand = Make("HelpHand", help.transform, 0, 0.6f, 0.6f, 0.6f);
		gameUI.PointerText = Text("PointerText", help.transform, 0, 1.4f);
		GameObject arrow = Make("HelpArrow", help.transform, 0.35f, 0.12f, 0.8f, 0.3f);
		// Hidden by its renderer, not deactivated, so it stays active under Help.
		arrow.GetComponent<Renderer>().enabled = false;
		// The loop below picks entries by index, so this order matters: 1 to 3 are Home, Replay
		// and SoundButtons, which start hidden while PauseShade under the still-active overlay
		// stays.
		gameUI.Childs = new[] { overlay, home.gameObject, replay.gameObject, soundButtons, topBar, fatPanel, punchLPanel, punchRPanel, kickPanel, kickTrack, leftTrack, rightTrack, infoPanel, help, hand, arrow };
		for (int i = 1; i < 4; i++)
		{
			gameUI.Childs[i].SetActive(false);
		}
		// Deactivating Help leaves HelpHand, PointerText and HelpArrow inactive in the hierarchy
		// too, which keeps them out of Tap and Show.
		help.SetActive(false);
		gameUI.UIScreen = MainMenuPrefab;

		GameObject play = new GameObject("GamePlay");
		GamePlay gamePlay = play.AddComponent<GamePlay>();
		KickAnimController kick = play.AddComponent<KickAnimController>();
		PunchAnimController punch = play.AddComponent<PunchAnimController>();
		// Both controllers start disabled, and nothing here enables either; they share the two
		// AudioSources, the game-over prefab and the GameUI set below.
		kick.enabled = punch.enabled = false;
		// Two AudioSources on the same object, the first for SFXPolish and the second for
		// SFXThief.
		kick.SFXPolish = punch.SFXPolish = play.AddComponent<AudioSource>();
		kick.SFXThief = punch.SFXThief = play.AddComponent<AudioSource>();
		kick.UIScreen = punch.UIScreen = GameOverPrefab;
		kick._gameUI = punch._gameUI = gameUI;
		kick.Pointer = kickPointer;
		// Thieves stand 2.5 right of centre and police 2.5 left, 0.8 down; kick and punch each
		// have their own pair.
		GameObject kickThief = Group("KickThief", null, 2.5f, -0.8f), kickPolice = Group("KickPolice", null, -2.5f, -0.8f);
		// Anim names each frame after group and animation, so KickThief's ThiefIdle gets nine
		// textures, KickThiefThiefIdle_0 to KickThiefThiefIdle_8.
		kick.ThiefAnim = new[] { Anim(kickThief, "ThiefIdle", 9), Anim(kickThief, "ThiefBounce", 6) };
		kick.PolishAnim = new[] { Anim(kickPolice, "PoliceIdle", 6), Anim(kickPolice, "PoliceKick", 8), Anim(kickPolice, "PoliceFall", 10) };
		GameObject punchThief = Group("PunchThief", null, 2.5f, -0.8f), punchPolice = Group("PunchPolice", null, -2.5f, -0.8f);
		punch.ThiefAnim = new[] { Anim(punchThief, "ThiefIdle", 9), Anim(punchThief, "ThiefPunch", 8), Anim(punchThief, "ThiefBounce", 6) };
		punch.PolishAnim = new[] { Anim(punchPolice, "PoliceIdle", 6), Anim(punchPolice, "PoliceLeftPunch", 6), Anim(punchPolice, "PoliceRightPunch", 6), Anim(punchPolice, "PoliceFall", 10) };
		// The timers are children of the scaled punch buttons, so scale and place multiply: local
		// scale 1 by 0.2 under 2.4 by 1.2 gives 2.4 by 0.24, and local y 0.7 lies 0.84 above the
		// button's centre.
		punch.TimerObj = new[] { Make("TimerL", punchL.transform, 0, 0.7f, 1, 0.2f).GetComponent<Renderer>(), Make("TimerR", punchR.transform, 0, 0.7f, 1, 0.2f).GetComponent<Renderer>() };
		gameUI.AnimObjs = new[] { kickThief, kickPolice, punchThief, punchPolice };
		// Four fat stages, thief_fat_0 to thief_fat_3, each six frames named like thief_fat_2_5.
		gamePlay.ThiefTexture = new ExtraTexture[4];
		for (int i = 0; i < 4; i++)
		{
			gamePlay.ThiefTexture[i] = new ExtraTexture { texture = Art("thief_fat_" + i, 6) };
		}
		gamePlay._YelloBarsTrigger = new[] { kickBar, leftBar, rightBar };
	}
	#endregion

	#region Prefabs

	/// <summary>
	/// Play buttons sit directly under the root at y -0.5, while GC, Share and Settings sit in
	/// MenuPanel, whose y of -3 and their -4 put them at -7.
	/// </summary>
	static GameObject MainMenuScreen()
	{
		GameObject root = new GameObject("MainMenu");
		MainMenu menu = root.AddComponent<MainMenu>();
		GameObject logo = Make("Logo", root.transform, 0, 2.95f, 19.76f, 7.74f);
		GameObject panel = Group("MenuPanel", root.transform, 0, -3);
		menu.Childs = new[] { logo, PlayButton("Kick", root.transform, -3, "kick"), PlayButton("Punch", root.transform, 3, "punch"), panel };
		MakeButton("GC", panel.transform, -4, -4, "MainMenu", "ButtonEvents", "GC");
		MakeButton("Share", panel.transform, 0, -4, "MainMenu", "ButtonEvents", "share");
		MakeButton("Settings", panel.transform, 4, -4, "MainMenu", "ButtonEvents", "setting");
		menu.UIScreens = new[] { SettingsPrefab };
		return root;
	}

	/// <summary>
	/// A pulsing main-menu button whose highlight shows while the pointer is over it.
	/// </summary>
	static GameObject PlayButton(string name, Transform parent, float x, string data)
	{
		Button button = MakeButton(name, parent, x, -0.5f, "MainMenu", "ButtonEvents", data);
		button.gameObject.AddComponent<UIButtonEffect>();
		// At 1.1 times the button's own scale it covers the 2.4 by 1.2 button as 2.64 by 1.32.
		GameObject hover = Make(name + "Hover", button.transform, 0, 0, 1.1f, 1.1f);
		// Hidden by its renderer rather than deactivated, so the object stays active and its
		// renderer can be turned on again.
		hover.GetComponent<Renderer>().enabled = false;
		button.GotFocusEvent.Add(Event("SetHover", "1", hover));
		button.LostFocusEvent.Add(Event("SetHover", "0", hover));
		return button.gameObject;
	}

	static GameObject SettingsScreen()
	{
		GameObject root = new GameObject("Settings");
		Settings settings = root.AddComponent<Settings>();
		GameObject title = Make("SettingsTitle", root.transform, 0, 8, 6, 1.5f);
		GameObject soundPanel = Group("SoundPanel", root.transform, 0, -8);
		settings.Music = MakeButton("Music", soundPanel.transform, -2, 0.8f, "Setting", "ButtonEvents", "music").GetComponent<Renderer>();
		settings.Sfx = MakeButton("SFX", soundPanel.transform, 2, 0.8f, "Setting", "ButtonEvents", "sfx").GetComponent<Renderer>();
		GameObject storePanel = Group("StorePanel", root.transform, 0, -8);
		MakeButton("Restore", storePanel.transform, -2.5f, -2, "Setting", "ButtonEvents", "restore");
		MakeButton("RemoveAds", storePanel.transform, 2.5f, -2, "Setting", "ButtonEvents", "removeads");
		// Back starts inactive, so Tap cannot reach it until something activates it.
		GameObject back = MakeButton("Back", root.transform, -7.5f, 4, "Setting", "ButtonEvents", "back").gameObject;
		back.SetActive(false);
		settings.Childs = new[] { title, soundPanel, storePanel, back };
		// The on textures come first, music_on and sfx_on at 0 and 1, with each one's off art two
		// places later.
		settings._textures = new[] { Art("music_on"), Art("sfx_on"), Art("music_off"), Art("sfx_off") };
		settings.UIScreens = new[] { MainMenuPrefab };
		return root;
	}

	static GameObject GameOverScreen()
	{
		GameObject root = new GameObject("GameOver");
		GameOver gameOver = root.AddComponent<GameOver>();
		GameObject scorePanel = Group("ScorePanel", root.transform, 0, 8);
		gameOver.ScoreText = Text("ScoreText", scorePanel.transform, -2, 0);
		gameOver.Score = Text("Score", scorePanel.transform, 2, 0);
		GameObject highScorePanel = Group("HighScorePanel", root.transform, 0, 8);
		gameOver.HighScoreText = Text("HighScoreText", highScorePanel.transform, -2, 0);
		gameOver.HighScore = Text("HighScore", highScorePanel.transform, 2, 0);
		GameObject buttons = Group("GameOverButtons", root.transform, 0, -8);
		// The six buttons stand 2.5 apart, from x -6.5 to 6, in the order these lines give.
		MakeButton("Menu", buttons.transform, -6.5f, -3, "GameOver", "ButtonEvents", "menu");
		MakeButton("Replay", buttons.transform, -4, -3, "GameOver", "ButtonEvents", "replay");
		GameObject kick = MakeButton("Kick", buttons.transform, -1.5f, -3, "GameOver", "ButtonEvents", "kick").gameObject;
		GameObject punch = MakeButton("Punch", buttons.transform, 1, -3, "GameOver", "ButtonEvents", "punch").gameObject;
		MakeButton("Share", buttons.transform, 3.5f, -3, "GameOver", "ButtonEvents", "share");
		MakeButton("GC", buttons.transform, 6, -3, "GameOver", "ButtonEvents", "GC");
		GameObject ribbon = Make("Ribbon", root.transform, 0, -1.2f, 12, 0.3f);
		// Like Back in the settings screen, the ribbon is out of Tap's reach until activated.
		ribbon.SetActive(false);
		GameObject title = Make("GameOverTitle", root.transform, -6, 8, 4, 1);
		gameOver.Childs = new[] { scorePanel, highScorePanel, buttons, ribbon, kick, punch, title };
		gameOver.UIScreen = MainMenuPrefab;
		return root;
	}
	#endregion

	#region Parts

	/// <summary>
	/// A visible object: a unit square under the given local place and size.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float width, float height)
	{
		// Size is the local scale, so under a scaled parent it multiplies with the parent's, as
		// with the punch timers.
		GameObject go = Group(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		go.transform.localScale = new Vector3(width, height, 1);
		return go;
	}

	static GameObject Group(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		// Parent before position: assigning transform.parent keeps the world position, so a local
		// position set first would shift once the object is parented. A null parent leaves it at
		// the root.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A button on the layer whose click posts function with data (no click event when function
	/// is null).
	/// </summary>
	static Button MakeButton(string name, Transform parent, float x, float y, string layer, string function, string data)
	{
		// Every button is 2.4 by 1.2 unless it is rescaled afterwards, as the pause button is.
		Button button = Make(name, parent, x, y, 2.4f, 1.2f).AddComponent<Button>();
		// One layer per button; by GameEngine's rule it reacts only while CurrentLayer equals that
		// name.
		button.Layer = new List<string> { layer };
		if (function != null)
		{
			button.ClickEvent.Add(Event(function, data, null));
		}
		return button;
	}

	static ButtonEvent Event(string function, string data, GameObject extra)
	{
		return new ButtonEvent { Function = function, EventData = new ButtonEventArgs { Data = data, ExtraGameObject = extra } };
	}

	static exSpriteFont Text(string name, Transform parent, float x, float y)
	{
		return Make(name, parent, x, y, 2, 0.6f).AddComponent<exSpriteFont>();
	}

	static Texture2D Art(string name)
	{
		// A 1 by 1 texture whose name alone tells the placeholders apart.
		return new Texture2D(1, 1) { name = name };
	}

	static Texture2D[] Art(string name, int frames)
	{
		// Names run from name_0 to name_ followed by frames - 1; zero frames give an empty array.
		Texture2D[] art = new Texture2D[frames];
		for (int i = 0; i < frames; i++)
		{
			art[i] = Art(name + "_" + i);
		}
		return art;
	}

	/// <summary>
	/// An animation's object, hidden until its controller shows it, with its frames.
	/// </summary>
	static AnimationData Anim(GameObject parent, string name, int frames)
	{
		// Every animation object is 3 by 4 at its group's centre, so all of one group's animations
		// overlap.
		GameObject obj = Make(name, parent.transform, 0, 0, 3, 4);
		obj.SetActive(false);
		return new AnimationData { Obj = obj, rend = new[] { obj.GetComponent<Renderer>() }, texture = Art(parent.name + name, frames) };
	}

	/// <summary>
	/// A pointer's track, placed at x so that its middle is x less to the left: the pointer at its
	/// start, the yellow bar (a trigger turned a quarter, so its local y is its width) in the
	/// middle, the "L" and "R" colliders it bounces between, and the line that marks a hit.
	/// </summary>
	static GameObject Track(string side, Transform parent, float x, float start, float reach, float barWidth, out GameObject pointer, out TriggerController bar)
	{
		// Tracks sit 1.2 above their parent's centre.
		GameObject track = Group(side + "Track", parent, x, 1.2f);
		// For Kick the middle is -x, so the bar lands at the parent's x 0; the others use -8.265,
		// which puts Left (x 4.265) at -4 and Right (x 12.265) at 4.
		float middle = side == "Kick" ? -x : -8.265f;
		pointer = Make(side + "Pointer", track.transform, start, 0, 0.1f, 1.2f);
		pointer.AddComponent<BoxCollider>();
		GameObject yellow = Make(side + "Bar", track.transform, middle, 0, 1, barWidth);
		// A quarter turn about z lays the bar's local y, its barWidth, along the screen's x, and
		// its length of 1 along y.
		yellow.transform.localEulerAngles = new Vector3(0, 0, 90);
		// As a trigger the bar does not block the pointer, while L and R keep solid colliders.
		yellow.AddComponent<BoxCollider>().isTrigger = true;
		bar = yellow.AddComponent<TriggerController>();
		// L and R stand reach to each side of the middle: for Left, a middle of -8.265 and reach
		// 0.9 give -9.165 and -7.365 within the track.
		Make("L", track.transform, middle - reach, 0, 0.2f, 1).AddComponent<BoxCollider>();
		Make("R", track.transform, middle + reach, 0, 0.2f, 1).AddComponent<BoxCollider>();
		Make(side + "Line", track.transform, middle, -0.8f, 0.05f, 0.4f).GetComponent<Renderer>().enabled = false;
		return track;
	}
	#endregion
}
