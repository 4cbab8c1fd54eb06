using UnityEngine;

public class Bone : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The score is raised by setting a flag that GameScene.Update picks up.
	/// </summary>
	void OnTriggerEnter2D(Collider2D c){
		if(c.gameObject.tag == "Player"){
			GameScene.updateScore = true;
			if(MenuScene.soundOn){
				GameScene.giftSource.Play();
			}
			// Destroyed at once so the same bone cannot score twice.
			Destroy(this.gameObject);

		}
	}
}
