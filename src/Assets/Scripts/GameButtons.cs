/*
 * Wires up the in-game restart, rate and sound controls. The sound toggle first takes its state
 * from the shared MenuScene.soundOn flag. Later changes write back to that flag and pause or
 * resume GameScene's looping music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GameButtons : MonoBehaviour {


	[SerializeField]
	private Button restartButton;
	[SerializeField]
	private Button rateButton;
	
	[SerializeField]
	private Toggle soundButton;


	[SerializeField]
	private Image soundBg;

	[SerializeField]
	private Sprite soundOnSprite, soundOffSprite;


	UnityAction restartAction,rateAction;
	UnityAction<bool> soundAction;


	/// <summary>
	/// isOn is set before any listener is added, so this first sync does not call OnSoundChange.
	/// </summary>
	private void Start(){

		if(MenuScene.soundOn){
			soundBg.sprite = soundOnSprite;
			soundButton.isOn = true;
		} else {
			soundBg.sprite = soundOffSprite;
			soundButton.isOn = false;
		}

		//restart button action
		restartAction = delegate{
			// Reloads the scene that is currently loaded.
			Application.LoadLevel(Application.loadedLevel);
		};
		restartButton.onClick.AddListener(restartAction);
		


		//sound action for toggle

		soundAction = delegate(bool value){
			OnSoundChange(value);
		};
		soundButton.onValueChanged.AddListener(soundAction);



		
		rateAction = delegate{
			Application.OpenURL("https://itunes.apple.com/us/app/idAPP_ID?mt=8");
		};
		rateButton.onClick.AddListener(rateAction);




	}



	void OnSoundChange(bool value){
		if(value){
			soundBg.sprite = soundOnSprite;
			MenuScene.soundOn = true;
			if(!GameScene.loopSource.isPlaying){
				GameScene.loopSource.Play();
			}
		} else {
			soundBg.sprite = soundOffSprite;
			MenuScene.soundOn = false;
			// Pause, not Stop, keeps the playback position, so switching sound back on resumes the
			// track where it left off.
			if(GameScene.loopSource.isPlaying){
				GameScene.loopSource.Pause();
			}
		}
	}

}
