// The host's part of Unity: builds the two scenes, runs frames, and turns commands into key presses and clicks.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Seconds per frame. Do turns a wait into frames by dividing by this, so 0.1 s is 5 frames and
	/// "wait 1.2" is 60.
	/// </summary>
	const float step = 0.02f;

	/// <summary>
	/// Prints the state once after the menu is built. It then answers each trimmed input line with
	/// exactly one output line until input ends.
	/// </summary>
	public static void Main(){
		Start();
		Console.WriteLine(State());
		for(string line; (line = Console.ReadLine()) != null;){
			Console.WriteLine(Do(line.Trim()));
		}
	}

	/// <summary>
	/// LoadLevel only records the index, so the frame that follows is what clears the objects,
	/// builds the menu and runs its Start methods. Calling Start again later throws away whatever
	/// scene was loaded.
	/// </summary>
	public static void Start(){
		Engine.levels[0] = BuildMenu;
		Engine.levels[1] = BuildGame;
		Application.LoadLevel(0);
		Engine.Frame(step);
	}

	// a click reaches only what is on screen; then frames run for 0.1 s, or a wait's seconds
	public static string Do(string command){
		float seconds = 0.1f;
		if(command == "key"){
			// The engine clears this flag at the end of each frame, so the key is seen only during
			// the first of the frames run below.
			Input.anyKeyDown = true;
		} else if(command is "play" or "sound" or "restart" or "rate"){
			// Find skips any object whose own active flag or any parent's is off. A hidden control
			// therefore answers "not on screen" and runs no frames.
			GameObject clicked = GameObject.Find(command);
			if(clicked == null){
				return command + " is not on screen";
			}
			// Flipping isOn always changes the value, so the toggle's change event fires every
			// time. Any other clicked object must carry a Button, or GetComponent gives null.
			if(clicked.GetComponent<Toggle>() is Toggle toggle){
				toggle.isOn = !toggle.isOn;
			} else {
				clicked.GetComponent<Button>().onClick.Invoke();
			}
		} else if(!command.StartsWith("wait ") || !float.TryParse(command[5..], CultureInfo.InvariantCulture, out seconds)){
			return "unknown command: " + command;
		}
		// Rounding instead of truncating keeps float error from dropping a frame, for example if
		// 0.1f / 0.02f came out just under 5.
		for(int i = 0; i < Math.Round(seconds / step); i++){
			Engine.Frame(step);
		}
		return State();
	}

	public static string State(){
		Transform dog = GameObject.Find("Dog")?.transform;
		return FormattableString.Invariant($"level {Application.loadedLevel} sound {MenuScene.soundOn} started {GameScene.gameStart} over {GameScene.gameOver} score {GameScene.scoreNum} best {PlayerPrefs.GetInt("best", 0)} dog height {(dog == null ? "-" : dog.position.y.ToString("0.00", CultureInfo.InvariantCulture))}");
	}

	static void BuildMenu(){
		GameObject menu = new("menu");
		MenuScene scene = menu.AddComponent<MenuScene>();
		scene.title = new("title");
		scene.PlayBtn = new("play");
		scene.LoadingText = new("loading");
		scene.LoadingText.SetActive(false);
		scene.loopClip = new AudioClip{ name = "menu music" };
		MenuButtons buttons = menu.AddComponent<MenuButtons>();
		scene.SoundBtn = SoundToggle(buttons);
		Set(buttons, ("playButton", scene.PlayBtn.AddComponent<Button>()));
	}

	static void BuildGame(){
		GameObject game = new("game");
		GameScene scene = game.AddComponent<GameScene>();
		scene.scoreText = new GameObject("score").AddComponent<Text>();
		scene.scoreShadow = new GameObject("shadow").AddComponent<Text>();
		scene.overScene = new("over");
		scene.overScore = Child("overScore", scene.overScene).AddComponent<Text>();
		scene.overBest = Child("overBest", scene.overScene).AddComponent<Text>();
		scene.loopClip = new AudioClip{ name = "game music" };
		scene.jumpClip = new AudioClip{ name = "jump" };
		scene.giftClip = new AudioClip{ name = "gift" };
		scene.hurtClip = new AudioClip{ name = "hurt" };
		// world pieces 32 wide, prefabs under an inactive holder; WallDown is the ground
		GameObject prefabs = new("prefabs");
		prefabs.SetActive(false);
		scene.worldPrefabs = new GameObject[3];
		for(int i = 0; i < 3; i++){
			// Pieces built here are only sources for clones: the holder is inactive, so the frame
			// loop never runs them and Find never sees them. Instantiate gives each clone no
			// parent, which makes the clones live.
			GameObject piece = scene.worldPrefabs[i] = Child("world", prefabs);
			piece.AddComponent<WorldGenerator>();
			// The bone sits 2 to the right, at height -0.5, 0 or 0.5 for pieces 0, 1 and 2. As a
			// trigger, it gets OnTriggerEnter2D calls instead of collision calls.
			Part<Bone>("bone", piece, 2, i * 0.5f - 0.5f, 1, 1).GetComponent<BoxCollider2D>().isTrigger = true;
			// WallUp is a 1.5 by 4 block centred at x 10, y 3.5. WallDown spans the full 32 width,
			// 5 below the piece.
			Part<Obastacle>("WallUp", piece, 10, 3.5f, 1.5f, 4);
			Part<Obastacle>("WallDown", piece, 0, -5, 32, 1);
		}
		GameObject dog = new("Dog"){ tag = "Player" };
		dog.AddComponent<Rigidbody2D>();
		dog.AddComponent<Animator>();
		dog.AddComponent<SpriteRenderer>();
		dog.AddComponent<BoxCollider2D>();
		Dog script = dog.AddComponent<Dog>();
		script.upForce = 200;
		script.deadSprite = new Sprite{ name = "dead dog" };
		new GameObject("Info");
		GameObject background = new("background");
		background.AddComponent<Renderer>().bounds.size = new(20, 10, 0);
		BgScroller scroller = background.AddComponent<BgScroller>();
		scroller.scrollSpeed = 1;
		scroller.Bg2 = Child("background", null, 20);
		GameButtons buttons = game.AddComponent<GameButtons>();
		SoundToggle(buttons);
		// Restart and rate sit under "over", so they can be clicked only while that object and its
		// parent chain are active.
		Set(buttons, ("restartButton", Child("restart", scene.overScene).AddComponent<Button>()), ("rateButton", Child("rate", scene.overScene).AddComponent<Button>()));
	}

	static GameObject SoundToggle(MonoBehaviour buttons){
		GameObject sound = new("sound");
		Set(buttons, ("soundButton", sound.AddComponent<Toggle>()), ("soundBg", sound.AddComponent<Image>()),
			("soundOnSprite", new Sprite{ name = "sound on" }), ("soundOffSprite", new Sprite{ name = "sound off" }));
		return sound;
	}

	static GameObject Child(string name, GameObject parent, float x = 0, float y = 0){
		GameObject child = new(name);
		child.transform.parent = parent?.transform;
		child.transform.localPosition = new(x, y, 0);
		return child;
	}

	static T Part<T>(string name, GameObject piece, float x, float y, float width, float height) where T : Component, new() {
		GameObject part = Child(name, piece, x, y);
		part.AddComponent<BoxCollider2D>().size = new(width, height);
		return part.AddComponent<T>();
	}

	// sets [SerializeField] private fields, as Unity's loader does
	static void Set(object script, params (string field, object value)[] fields){
		foreach(var (field, value) in fields){
			// Only non-public instance fields are looked up. A public or misspelt field gives
			// null, and SetValue then throws a NullReferenceException.
			script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
		}
	}
}
