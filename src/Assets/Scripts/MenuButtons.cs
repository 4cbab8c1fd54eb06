/*
 * Sound toggle and play button for the menu. The play button only raises MenuScene.start, and
 * MenuScene.Update acts on it. The toggle mirrors MenuScene.soundOn and pauses or resumes the
 * menu's looping music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MenuButtons : MonoBehaviour {


	[SerializeField]
	private Button playButton;
	
	[SerializeField]
	private Toggle soundButton;

	[SerializeField]
	private Image soundBg;
	[SerializeField]
	private Sprite soundOnSprite, soundOffSprite;
	UnityAction playAction;
	UnityAction<bool> soundAction;


	private void Start(){
		// The toggle is synced before its listener is added, so this first value does not trigger
		// OnSoundChange.
		if(MenuScene.soundOn){
			soundBg.sprite = soundOnSprite;
			soundButton.isOn = true;
		} else {
			soundBg.sprite = soundOffSprite;
			soundButton.isOn = false;
		}

		//play button start Action
		playAction = delegate{
			MenuScene.start = true;
		};
		playButton.onClick.AddListener(playAction);




		//sound action for toggle

		soundAction = delegate(bool value){
			OnSoundChange(value);
		};
		soundButton.onValueChanged.AddListener(soundAction);




	}



	void OnSoundChange(bool value){
		if(value){
			soundBg.sprite = soundOnSprite;
			MenuScene.soundOn = true;

			if(!MenuScene.loopSource.isPlaying){
				MenuScene.loopSource.Play();
			}
		} else {
			soundBg.sprite = soundOffSprite;
			MenuScene.soundOn = false;

			if(MenuScene.loopSource.isPlaying){
				MenuScene.loopSource.Pause();
			}
		}
	}

}
