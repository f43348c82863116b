// The start: plays Unity's part (the host) for the game, and no more. It builds the scene in code,
// as the editor's scene would hold it, runs frames of 1/60 s and reads lines: a button's name clicks
// that button with the mouse through InputManager, "wait S" runs S seconds of frames. After each
// line it prints the screen: the active objects as a tree, with each text and sprite.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Game
{
	/// <summary>
	/// One frame's time; every Step the host runs uses it, so a click (two frames) takes 1/30 s and
	/// "wait 1" runs 60 frames.
	/// </summary>
	public const float Frame = 1f / 60;
	public readonly GUIManager gui;
	public readonly InputManager input;
	public readonly AudioManager audio;
	public readonly Gameplay gameplay;
	public readonly Camera camera;
	int row; // each button has a row of its own, so no two overlap

	public Game(string prefsFile = "PlayerPrefs.txt")
	{
		// Set before anything reads a setting: the stub's PlayerPrefs loads its file on the first
		// read and keeps that path's values from then on.
		PlayerPrefs.path = prefsFile;

		// GUIManager comes first: its Start loads the saved settings that the others read.
		GameObject managers = Make("GUIManager", null);
		gui = managers.AddComponent<GUIManager>();
		input = managers.AddComponent<InputManager>();
		input.guiManager = gui;

		// Each player is a child object with an AudioSource of its own, so a sound prints under
		// that child's name, as in "sound: MusicPlayer plays Music".
		GameObject sound = Make("AudioManager", null);
		audio = sound.AddComponent<AudioManager>();
		audio.musicPlayer = Player("MusicPlayer", sound);
		audio.musicPlayer.clip = new AudioClip { name = "Music" };
		audio.popPlayer1 = Player("PopPlayer1", sound);
		audio.popPlayer2 = Player("PopPlayer2", sound);
		audio.popPlayer3 = Player("PopPlayer3", sound);
		audio.buttonPlayer = Player("ButtonPlayer", sound);
		audio.playerShapeFallPlayer1 = Player("PlayerShapeFallPlayer1", sound);
		audio.playerShapeFallPlayer2 = Player("PlayerShapeFallPlayer2", sound);
		audio.playerShapeFallPlayer3 = Player("PlayerShapeFallPlayer3", sound);
		audio.shapeFallPlayer1 = Player("ShapeFallPlayer1", sound);
		audio.shapeFallPlayer2 = Player("ShapeFallPlayer2", sound);
		audio.shapeFallPlayer3 = Player("ShapeFallPlayer3", sound);
		audio.menuClickClip = new[] { new AudioClip { name = "MenuClick1" }, new AudioClip { name = "MenuClick2" } };
		audio.popClip = new AudioClip { name = "Pop" };
		audio.playerCircle = new AudioClip { name = "CircleFall" };
		audio.playerSquare = new AudioClip { name = "SquareFall" };
		audio.playerTriangle = new AudioClip { name = "TriangleFall" };
		audio.aww = new AudioClip { name = "Aww" };
		audio.cheer = new AudioClip { name = "Cheer" };
		audio.winRound = new AudioClip { name = "WinRound" };

		GameObject gameManager = Make("Gameplay", null);
		gameplay = gameManager.AddComponent<Gameplay>();
		tutorial hints = gameManager.AddComponent<tutorial>();

		GameObject eye = Make("Main Camera", null);
		// The tag lets Camera.main find this camera: the stub's Camera.main searches the active
		// objects tagged MainCamera.
		eye.tag = "MainCamera";
		camera = eye.AddComponent<Camera>();
		eye.AddComponent<AudioSource>();
		gameplay.cameraForVolume = eye;

		GameObject backgrounds = Make("Backgrounds", null);
		// Three backgrounds, then GameBackground at index 3; all four also go to
		// ResolutionManager's toScale below.
		gui.background = new[] { Picture("Background1", backgrounds), Picture("Background2", backgrounds), Picture("Background3", backgrounds), Picture("GameBackground", backgrounds) };
		GameObject floating = Make("BackgroundShapes", null);
		floating.AddComponent<BackgroundShapes>().shapes = new[] { "Circle", "Square", "Triangle" }.Select(shape =>
		{
			GameObject spinning = Picture("Background" + shape, floating);
			spinning.AddComponent<Spin>().spinz = 0.5f;
			return spinning;
		}).ToArray();

		GameObject other = gui.otherLORSADEX = Make("OtherLORSADEX", null);
		GameObject moreBy = Picture("MoreBy", other);
		// Picture's SpriteRenderer is the object's renderer, so this texture goes on that
		// renderer's material and the screen prints "MoreBy [MoreBy] {GamesList}".
		moreBy.renderer.material.mainTexture = new Texture2D { name = "GamesList" };
		moreBy.AddComponent<MoreByDownload>().moreBy = moreBy;
		Button("closeOtherLORSADEX", other);

		GameObject main = gui.mainMenu = Make("MainMenu", null);
		foreach (string name in new[] { "PlayNow", "Options", "LeaderBoards", "Achievements", "TweetScore", "QuitGame" }) { Button(name, main); }

		GameObject options = gui.optionsMenu = Make("OptionsMenu", null);
		// Index 0 is the On face and 1 the Off face for both toggles; the scene starts with audio
		// shown on and Google+ shown off.
		gui.audioButton = Button("AudioEnabler", options).GetComponent<SpriteRenderer>();
		gui.audioButtonTextures = new[] { new Sprite { name = "AudioOn" }, new Sprite { name = "AudioOff" } };
		gui.audioButton.sprite = gui.audioButtonTextures[0];
		gui.GPlusToggleButton = Button("GPlusToggle", options).GetComponent<SpriteRenderer>();
		gui.GPlusToggleButtonTextures = new[] { new Sprite { name = "GPlusOn" }, new Sprite { name = "GPlusOff" } };
		gui.GPlusToggleButton.sprite = gui.GPlusToggleButtonTextures[1];
		// Two buttons share the name TurnOffAds; Click takes the first active one in the order
		// made, so typing TurnOffAds presses removeAdsButton1 while it is active, and
		// removeAdsButton2 only when the first is hidden.
		gui.removeAdsButton1 = Button("TurnOffAds", options).transform;
		gui.removeAdsButton2 = Button("TurnOffAds", options).transform;
		gui.removeAdsButton2.gameObject.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "AdsRemoved" };
		foreach (string name in new[] { "RateThisApp", "Twitter", "Website", "Back" }) { Button(name, options); }

		GameObject game = gui.gameGUI = Make("GameGUI", null);
		gameplay.goButton = Button("GoButton", game);
		ScaleUpDown pulse = gameplay.goButton.AddComponent<ScaleUpDown>();
		pulse.minSize = 0.9f;
		pulse.maxSize = 1.1f;
		// Made as a child of the GoButton, so it is hidden, and can't be clicked, whenever the
		// GoButton is.
		Button("BackFromGame", gameplay.goButton);
		gameplay.instructions = Picture("Instructions", game);
		gameplay.arenaDrawn = Picture("ArenaDrawn", game);
		gameplay.playerCircleCounter = Text("PlayerCircleCounter", gameplay.arenaDrawn);
		gameplay.playerSquareCounter = Text("PlayerSquareCounter", gameplay.arenaDrawn);
		gameplay.playerTriangleCounter = Text("PlayerTriangleCounter", gameplay.arenaDrawn);
		gameplay.timerStar = Picture("TimerStar", game);
		gameplay.timerStar.AddComponent<AudioSource>().clip = new AudioClip { name = "Tick" };
		gameplay.playerTimerText = Text("PlayerTimerText", game);
		gameplay.attemptsRemaining = Picture("AttemptsRemaining", game);
		gameplay.livesLeft = Text("LivesLeft", gameplay.attemptsRemaining);
		gameplay.winLoseNextText = Text("WinLoseNextText", game);
		gameplay.bestScoreText = Text("BestScoreText", game);
		// Alternates a clickable button and a plain picture of its off state: 0 and 1 circle, 2
		// and 3 square, 4 and 5 triangle; only even entries take a row and a collider.
		gameplay.playerButtons = new[] { Button("CircleButton", game), Picture("CircleButtonOff", game), Button("SquareButton", game),
			Picture("SquareButtonOff", game), Button("TriangleButton", game), Picture("TriangleButtonOff", game) };
		// Position is a field in the stub's Transform, so x changes in place: the circle goes to x
		// -1.2 and the triangle to 1.2, the square stays at 0, and each keeps the row Button gave
		// it.
		gameplay.playerButtons[0].transform.position.x = -1.2f;
		gameplay.playerButtons[4].transform.position.x = 1.2f;
		gameplay.scoreCounter = Picture("ScoreCounter", game);
		gameplay.scoreCounter2Text = Text("ScoreCounter2Text", gameplay.scoreCounter);
		gameplay.scoreCounter2 = Picture("ScoreCounter2", game);
		gameplay.scoreParticle = Picture("ScoreParticle", game);
		gameplay.scoreParticle.AddComponent<Follow>().target = gameplay.scoreCounter.transform;
		gameplay.bestScoreParticle = Picture("BestScoreParticle", game);
		gameplay.newBestScoreCounter = Picture("NewBestScoreCounter", game);
		gameplay.newBestScoreText = Text("NewBestScoreText", gameplay.newBestScoreCounter);
		gameplay.newBestScoreParticle = Picture("NewBestScoreParticle", game);
		GameObject board = gameplay.endRoundScoreboard = Picture("EndRoundScoreboard", game);
		EndRoundScoreboardCount counts = board.AddComponent<EndRoundScoreboardCount>();
		counts.happyCircles = Text("HappyCircles", board);
		counts.happySquares = Text("HappySquares", board);
		counts.happyTriangles = Text("HappyTriangles", board);
		counts.grumpyCircles = Text("GrumpyCircles", board);
		counts.grumpySquares = Text("GrumpySquares", board);
		counts.grumpyTriangles = Text("GrumpyTriangles", board);
		counts.results = Text("Results", board);
		gameplay.creamyCover = Picture("CreamyCover", game);
		hints.circleTutorial = Hint("CircleTutorial", game);
		hints.squareTutorial = Hint("SquareTutorial", game);
		hints.triangleTutorial = Hint("TriangleTutorial", game);

		// GUIManager and Gameplay both get this same root object; unlike the question boxes it is
		// not made inactive here.
		gui.questionBackground = gameplay.questionBackground = Picture("QuestionBackground", null);
		// The answers reuse button names from the options menu (GPlusToggle, TurnOffAds,
		// RateThisApp, Back); those were made earlier, so Click presses the options menu's button
		// whenever both are active, and the question's only when the options one is hidden.
		gui.googlePlus = Question("GooglePlusQuestion", "GPlusToggle", "Back");
		gui.removeAds = Question("RemoveAdsQuestion", "TurnOffAds", "Back");
		gui.tryOriginal = Question("TryOriginalQuestion", "RateThisApp2", "Back");
		gui.rateGame = Question("RateGameQuestion", "RateThisApp", "Back");
		// The in-game questions go back through Back2, so their back button never shares a name
		// with the options menu's Back.
		gameplay.removeAds = Question("RemoveAdsInGame", "TurnOffAds", "Back2");
		gameplay.tryOriginal = Question("TryOriginalInGame", "RateThisApp2", "Back2");
		gameplay.rateGame = Question("RateGameInGame", "RateThisApp", "Back2");

		// The game scales a fourth entry of shapesToSpawn; the scene's fourth is the circle again.
		GameObject grumpyCircle = Prefab("GrumpyCircle", "Circle");
		// Entries 0 and 3 are one object, so whatever is done to one is seen through the other.
		gameplay.shapesToSpawn = new[] { grumpyCircle, Prefab("GrumpySquare", "Square"), Prefab("GrumpyTriangle", "Triangle"), grumpyCircle }.Select(p => p.transform).ToArray();
		gameplay.playerShape = new[] { Prefab("HappyCircle", "PlayerCircle"), Prefab("HappySquare", "PlayerSquare"), Prefab("HappyTriangle", "PlayerTriangle") }.Select(p => p.transform).ToArray();
		gameplay.bubblePop = Prefab("BubblePop", "BubblePop");
		gameplay.circleExplode = Prefab("CircleExplode", "BubblePop");
		gameplay.squareExplode = Prefab("SquareExplode", "BubblePop");
		gameplay.triangleExplode = Prefab("TriangleExplode", "BubblePop");

		ResolutionManager resolution = Make("ResolutionManager", null).AddComponent<ResolutionManager>();
		resolution.textMesh = Text("AspectText", resolution.gameObject);
		resolution.scale4x5 = 1.42f;
		resolution.scale3x4 = 1.33f;
		resolution.scale2x3 = 1.18f;
		resolution.scale10x16 = 1.11f;
		resolution.scale9x16 = 1f;
		resolution.scale16x9 = 3.16f;
		resolution.scale3x5 = 1.07f;
		resolution.scaleNOOKTablet = 1.04f;
		resolution.scaleNOOKTablet2 = 0.96f;
		resolution.toScale = gui.background.Select(b => b.transform).ToArray();
		// The two side buttons moved above, circle and triangle, at indices 0 and 4.
		resolution.toReposition = new[] { gameplay.playerButtons[0].transform, gameplay.playerButtons[4].transform };
		resolution.toCenter = new[] { gameplay.arenaDrawn.transform };
	}

	public static void Main()
	{
		Game game = new Game();
		game.Launch();
		// Reads commands until standard input ends, when ReadLine returns null.
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) { game.Type(line); }
	}

	/// <summary>The first frame: every Start runs.</summary>
	public void Launch()
	{
		// One Step runs each active MonoBehaviour's Start in the order objects were made, then
		// their Updates in the same frame.
		Engine.Step(Frame);
		Console.Write(Screen());
	}

	public void Type(string line)
	{
		line = line.Trim();
		Console.WriteLine("> " + line);
		// Parsed with the invariant culture, so "wait 0.5" reads the same under any locale; a line
		// like "wait soon" fails to parse and goes to Click as a button name, which prints that it
		// is not on the screen.
		if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) { Wait(seconds); }
		else if (line != "") { Click(line); }
		Console.Write(Screen());
	}

	public void Wait(float seconds)
	{
		// Rounds to whole frames: "wait 1" gives 60 Steps, "wait 0.01" gives 0.6, rounded to 1,
		// and "wait 0.005" gives 0.3, rounded to none.
		for (int i = 0; i < Math.Round(seconds / Frame); i++) { Engine.Step(Frame); }
	}

	/// <summary>Pressed one frame, released the next, at the button's place on the screen.</summary>
	public void Click(string name)
	{
		// Searches the scene in the order objects were made, which leaves out prefabs, untagged
		// pictures and anything under an inactive parent.
		GameObject button = Engine.Objects.FirstOrDefault(g => g.name == name && g.tag == "Button" && g.activeInHierarchy);
		if (button == null)
		{
			Console.WriteLine(name + " is not on the screen");
			return;
		}
		Vector3 at = button.transform.position;
		// Press frame: the button is held and was not, so GetMouseButtonDown is true during this
		// Step, whose end records it as held.
		Input.SetMouse(at, true);
		Engine.Step(Frame);
		// Release frame: GetMouseButtonUp is true during this Step; the mouse stays at the
		// button's place afterwards.
		Input.SetMouse(at, false);
		Engine.Step(Frame);
	}

	/// <summary>
	/// Looks through the scene's objects, hidden ones included but not prefabs; First throws when
	/// no object has the name.
	/// </summary>
	public GameObject Find(string name) { return Engine.Objects.First(g => g.name == name); }

	public string Screen()
	{
		return "--- screen ---\n" + string.Concat(Engine.Objects.Where(g => g.transform.parent == null).ToList().Select(g => Print(g, 0)));
	}

	/// <summary>An active object that shows a text, sprite or texture, or has a child that does.</summary>
	static string Print(GameObject g, int depth)
	{
		// An inactive object hides itself and everything under it, whatever the children's own
		// state.
		if (!g.activeSelf) { return ""; }
		string children = string.Concat(Engine.Objects.Where(c => c.transform.parent == g.transform).ToList().Select(c => Print(c, depth + 1)));
		TextMesh text = g.GetComponent<TextMesh>();
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		// An empty text and a missing sprite or texture add nothing, so a Text with no words shows
		// only if a child does.
		string shown = (text != null && text.text != "" ? " \"" + text.text + "\"" : "")
			+ (sprite != null && sprite.sprite != null ? " [" + sprite.sprite.name + "]" : "")
			+ (g.renderer != null && g.renderer.material.mainTexture != null ? " {" + g.renderer.material.mainTexture.name + "}" : "");
		// Indented two spaces a level: a shown child at depth 1 prints as "  Name [Name]" under
		// its parent's line.
		return shown == "" && children == "" ? "" : new string(' ', depth * 2) + g.name + shown + "\n" + children;
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent == null ? null : parent.transform;
		return g;
	}

	static GameObject Picture(string name, GameObject parent)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return g;
	}

	static AudioSource Player(string name, GameObject parent) { return Make(name, parent).AddComponent<AudioSource>(); }

	static TextMesh Text(string name, GameObject parent)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<Renderer>();
		SetRenderingLayer layer = g.AddComponent<SetRenderingLayer>();
		layer.sortingLayer = "Text";
		layer.sortingOrder = 10;
		return g.AddComponent<TextMesh>();
	}

	GameObject Button(string name, GameObject parent)
	{
		GameObject g = Picture(name, parent);
		// The Button tag is what Click looks for; the 1 by 1 collider is what Physics2D.Raycast
		// tests a point against.
		g.tag = "Button";
		g.AddComponent<BoxCollider2D>();
		// A fresh Game starts row at 0: closeOtherLORSADEX sits at y 0, PlayNow at 1 and QuitGame
		// at 6; with a half-height of 0.5, a press at one row's y lies outside the neighbours'
		// boxes, which are 1 away.
		g.transform.position = new Vector3(0, row++, 0);
		return g;
	}

	static GameObject Hint(string name, GameObject parent)
	{
		GameObject g = Picture(name, parent);
		g.AddComponent<ScaleUpDown>().tut = true;
		return g;
	}

	/// <summary>Saved hidden, as the editor's scene holds the questions.</summary>
	GameObject Question(string name, string answer, string back)
	{
		GameObject box = Picture(name, null);
		// Its two buttons are children, so while the box is inactive neither Click nor Screen
		// finds them.
		box.SetActive(false);
		Button(answer, box);
		Button(back, box);
		return box;
	}

	/// <summary>A shape with a blinking face, or a pop effect.</summary>
	static GameObject Prefab(string name, string tag)
	{
		GameObject g = Picture(name, null);
		g.tag = tag;
		if (tag != "BubblePop")
		{
			animateblink blink = g.AddComponent<animateblink>();
			// Instantiate remaps references inside the copied tree, so each copy's blink works on
			// its own SpriteRenderer, not the prefab's.
			blink.face = g.GetComponent<SpriteRenderer>();
			blink.blinkFace = new[] { new Sprite { name = name }, new Sprite { name = name + "Blink" } };
		}
		// Takes the object out of the scene: no Start or Update runs on it and the screen never
		// prints it; only Instantiate's copies enter play.
		Engine.MakePrefab(g);
		return g;
	}
}
