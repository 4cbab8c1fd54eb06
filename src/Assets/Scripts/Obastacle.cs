/*
 * Ends the game on the first collision with the player and plays the hurt sound if sound is on.
 * After game over, it turns off its collider unless the object is named WallDown.
 */
using UnityEngine;

public class Obastacle : MonoBehaviour {

	BoxCollider2D myCollider;
	
	void Start () {
		myCollider = this.gameObject.GetComponent<BoxCollider2D>();
	}
	

	void Update () {
		if(GameScene.gameOver){
			if(this.gameObject.name != "WallDown"){
				if(myCollider.enabled){
					myCollider.enabled = false;
				}
			}
		}
	}

	private void OnCollisionEnter2D(Collision2D c){
		if(c.gameObject.tag == "Player" && !GameScene.gameOver){
			GameScene.gameOver = true;
			if(MenuScene.soundOn){
				GameScene.hurtSource.Play();
			}
		}
	}

}
