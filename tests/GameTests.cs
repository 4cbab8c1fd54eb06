/*
 * Drives the game through Host's text commands and checks the results through the stub engine's
 * objects, the scenes' static fields and the captured console output. The constructor rebuilds the
 * menu and enters the game scene. Two helpers play as a user would: Fly presses a key whenever the
 * dog is at or below 0, and Over keeps sending one command until gameOver is set. The engine's
 * lists and the scenes' flags are static, so each test relies on Start to rebuild the scene before
 * it runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;
using static UnityEngine.GameObject;

// the engine's state is static: one class, one test at a time
public class GameTests {
	System.IO.StringWriter output = new();

	public GameTests(){
		// Each test gets a fresh writer, so Heard counts only the sounds played since this
		// constructor ran.
		System.Console.SetOut(output);
		Start();
		// After the play click, 0.3 s of frames loads level 1, as the menu test checks step by
		// step.
		Do("play");
		Do("wait 0.3");
	}

	int Heard(string clip) => output.ToString().Split('\n').Count(l => l == "sound: " + clip);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static float DogY => Find("Dog").transform.position.y;
	/// <summary>
	/// Only live world pieces count. The prefabs sit under an inactive holder and drop out through
	/// activeInHierarchy.
	/// </summary>
	static float[] Pieces => Engine.objects.Where(o => o.name == "world" && o.activeInHierarchy).Select(o => o.transform.position.x).Order().ToArray();

	// as a player would: a key whenever the dog is not above 0
	static void Fly(float seconds){
		// Sends seconds * 10 commands, and each runs 0.1 s of frames, so Fly(8) sends 80 commands.
		for(int i = 0; i < seconds * 10; i++){
			Do(DogY > 0 ? "wait 0.1" : "key");
		}
	}

	// a command until the game ends, then a wait
	static void Over(string command = "wait 0.1", string wait = "wait 1.2"){
		Do("key");
		// Sends at most 30 commands, about 3 s of frames, before the given wait runs more frames.
		for(int i = 0; i < 30 && !GameScene.gameOver; i++){
			Do(command);
		}
		Do(wait);
	}

	[Fact]
	public void MenuMusicSoundToggleAndPlay(){
		Start();
		Assert.True(MenuScene.loopSource.isPlaying);
		Do("sound");
		Assert.Equal("sound off", Get<Image>("sound").sprite.name);
		Assert.False(MenuScene.loopSource.isPlaying);
		Do("sound");
		Assert.True(MenuScene.loopSource.isPlaying);
		Do("play");
		Assert.True(Find("play") == null && Find("loading") != null);
		Do("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void KeysStartTheRunAndJump(){
		Do("key");
		Assert.Null(Find("Info"));
		Assert.Equal(2, Get<Rigidbody2D>("Dog").gravityScale);
		Do("wait 0.4");
		float low = DogY;
		Do("key");
		Assert.True(DogY > low);
		Assert.Equal(2, Heard("jump"));
	}

	[Fact]
	public void WorldPiecesScrollAndAreReplaced(){
		// Two pieces exist at the start, 32 apart, which is the width of one piece.
		Assert.Equal(new float[]{ 12, 44 }, Pieces);
		Fly(24);
		float[] x = Pieces;
		Assert.True(x.Length == 2 && x[0] > -35 && x[0] < 0);
		Assert.Equal(32, x[1] - x[0], 1);
	}

	[Fact]
	public void BackgroundsScrollAndWrap(){
		Transform[] backgrounds = Engine.objects.Where(o => o.name == "background").Select(o => o.transform).ToArray();
		Do("wait 21");
		// After 21 s, the first background sits exactly one 20-wide width ahead of the second.
		Assert.Equal(backgrounds[1].position.x + 20, backgrounds[0].position.x, 2);
	}

	[Fact]
	public void CatchingABoneScores(){
		Fly(8);
		Assert.Equal("x  1", Get<Text>("score").text);
		Assert.Equal("x  1", Get<Text>("shadow").text);
		Assert.Equal(1, Heard("gift"));
		Assert.Single(Engine.objects, o => o.name == "bone" && o.activeInHierarchy);
	}

	[Fact]
	public void HittingAnObstacleEndsTheGameOnce(){
		Fly(11);
		Over("key", "wait 1");
		Assert.Equal(1, Heard("hurt"));
		Assert.False(Get<Animator>("Dog").enabled);
		Assert.Equal("dead dog", Get<SpriteRenderer>("Dog").sprite.name);
		Assert.False(Get<BoxCollider2D>("WallUp").enabled);
		Assert.True(Get<BoxCollider2D>("WallDown").enabled);
	}

	[Fact]
	public void GameOverScreenRestartAndRate(){
		// Before the game ends the restart button is hidden, so Do answers without running any
		// frames.
		Assert.Equal("restart is not on screen", Do("restart"));
		Fly(8);
		Over(wait: "wait 0.9");
		Assert.Null(Find("over"));
		Do("wait 0.3");
		string best = Get<Text>("overBest").text;
		Assert.Equal("1", Get<Text>("overScore").text);
		Assert.Equal(PlayerPrefs.GetInt("best", 0).ToString(), best);
		Do("restart");
		Assert.True(Find("Info") != null && !GameScene.gameOver);
		Over();
		Assert.Equal("0", Get<Text>("overScore").text);
		Assert.Equal(best, Get<Text>("overBest").text);
		Do("rate");
		Assert.Contains("open https://itunes.apple.com/us/app/idAPP_ID?mt=8", output.ToString());
	}

	[Fact]
	public void GameSoundToggleCarriesIntoRestart(){
		Assert.True(GameScene.loopSource.isPlaying);
		Do("sound");
		Assert.False(GameScene.loopSource.isPlaying);
		Over();
		Do("restart");
		Assert.False(GameScene.loopSource.isPlaying);
		Do("sound");
		Assert.True(GameScene.loopSource.isPlaying);
	}
}
