/*
 * Central game controller. Other scripts set its static flags (start, game over, spawn request,
 * score tick), and Update acts on each one and clears it before running the action. Start lays out
 * two world segments 32 units apart, then creates four audio sources on this object and exposes
 * them statically. When game over is first seen, it waits 1.1 seconds, shows the result panel and
 * saves a new best score in PlayerPrefs under "best".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameScene : MonoBehaviour {

	public static bool gameStart;
	public static bool gameOver;
	public static bool canSpawn;
	public static bool updateScore;


	private bool overShown;

	public static int scoreNum;

	public Text scoreText;
	public Text scoreShadow;
	public Text overScore;
	public Text overBest;
	public GameObject overScene;

	public GameObject[] worldPrefabs;
	GameObject lastPrefab;

	//audio source
	public AudioClip loopClip;
	public static AudioSource loopSource;


	public AudioClip jumpClip;
	public static AudioSource jumpSource;


	public AudioClip giftClip;
	public static AudioSource giftSource;


	public AudioClip hurtClip;
	public static AudioSource hurtSource;

	private void Start() {
		// Static fields persist across scene loads, so each one is reset here for a fresh round.
		gameStart = false;
		gameOver = false;
		canSpawn = false;
		updateScore = false;

		overShown = false;

		scoreNum = 0;
		overScene.SetActive(false);

		for(int i = 0; i < 2; i++){

			if(i==0){
				// The first segment picks only from indices 0 to 2, because the integer
				// Random.Range excludes its maximum. It is placed at x 12, so worldPrefabs must
				// hold at least three entries.
				int random = Random.Range(0,3);
				GameObject prefab = Instantiate(worldPrefabs[random],new Vector3(12,0,0), Quaternion.identity);
				lastPrefab = prefab;
			}else{
				int random = Random.Range(0, worldPrefabs.Length);
				// Each later segment goes 32 units to the right of the previous one, for example
				// 12 and then 44.
				GameObject prefab = Instantiate(worldPrefabs[random],new Vector3(lastPrefab.transform.position.x+32,0,0), Quaternion.identity);
				lastPrefab = prefab;
			}

		}


		//loop music

		loopSource = this.gameObject.AddComponent<AudioSource>();
		loopSource.playOnAwake = false;
		loopSource.rolloffMode = AudioRolloffMode.Linear;
		loopSource.loop = true;
		loopSource.clip = loopClip;
		if(MenuScene.soundOn){
			loopSource.Play();
		}

		 //jump source

		jumpSource = this.gameObject.AddComponent<AudioSource>();
		jumpSource.playOnAwake = false;
		jumpSource.rolloffMode = AudioRolloffMode.Linear;
		jumpSource.clip = jumpClip;


		//gift source

		giftSource = this.gameObject.AddComponent<AudioSource>();
		giftSource.playOnAwake = false;
		giftSource.rolloffMode = AudioRolloffMode.Linear;
		giftSource.clip = giftClip;


		//hurt source

		hurtSource = this.gameObject.AddComponent<AudioSource>();
		hurtSource.playOnAwake = false;
		hurtSource.rolloffMode = AudioRolloffMode.Linear;
		hurtSource.clip = hurtClip;
		loopSource.volume = 0.5f;
		jumpSource.volume = 1f;
		giftSource.volume = 1f;
		hurtSource.volume = 1f;



		
	}


	private void Update() {


		// A segment sets this flag when it destroys itself, so each removed segment is replaced by
		// one new segment.
		if(canSpawn){
			canSpawn = false;
			spawnWorld();
		}


		if(updateScore){
			updateScore = false;
			changeScore();
		}

		// overShown makes sure the result coroutine starts only once per round, even though
		// gameOver stays true.
		if(gameOver&&!overShown){
			overShown = true;
			StartCoroutine(showOverScene());
		}
	}
	private void spawnWorld(){
		int random = Random.Range(0, worldPrefabs.Length);
				GameObject prefab = Instantiate(worldPrefabs[random],new Vector3(lastPrefab.transform.position.x+32,0,0), Quaternion.identity);
				lastPrefab = prefab;
	}

	void changeScore(){
		scoreNum ++;
		scoreText.text = "x  " + scoreNum;
		scoreShadow.text = "x  "+scoreNum;
	}




	IEnumerator showOverScene(){
		yield return new WaitForSeconds(1.1f);
		overScene.SetActive(true);
		overScore.text = scoreNum.ToString();
		int bestNum = PlayerPrefs.GetInt("best",0);
		if(scoreNum>bestNum){
			bestNum = scoreNum;
			PlayerPrefs.SetInt("best",bestNum);
		}
		overBest.text = bestNum.ToString();
	}






}
