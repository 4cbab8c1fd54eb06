/*
 * Runs the title screen. It turns sound on and starts the looping menu music. Once the play flag
 * is raised, it hides the menu, shows the loading text and loads scene index 1 after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class MenuScene : MonoBehaviour {



	public GameObject title,SoundBtn,PlayBtn,LoadingText;
	public AudioClip loopClip;
	public static AudioSource loopSource;

	public static bool start;

	public static bool soundOn = true;

	void Start () {
		// Every time this scene starts, soundOn is forced back to true, and the game scene reads
		// this same static.
		soundOn = true;
		start = false;
		loopSource = this.gameObject.AddComponent<AudioSource>();
		loopSource.playOnAwake = false;
		loopSource.rolloffMode = AudioRolloffMode.Linear;
		loopSource.loop = true;
		loopSource.clip = loopClip;
		loopSource.Play();
	}
	

	void Update () {
		if(start){
			start = false;
			title.SetActive(false);
			SoundBtn.SetActive(false);
			PlayBtn.SetActive(false);
			LoadingText.SetActive(true);
			StartCoroutine(startGame());
		}
	}

	IEnumerator startGame(){
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel(1);
	}

}
