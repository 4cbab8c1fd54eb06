/*
 * Drives the player character. Any key press queues a jump that FixedUpdate applies, and the first
 * press starts the game and hides Info. Gravity switches on once the game starts, and game over
 * swaps in a still dead sprite with heavier gravity.
 */
using UnityEngine;

public class Dog : MonoBehaviour {


	public float upForce;

	public bool isDead;

	public Sprite deadSprite;

	Animator anim;

	bool flap;

	private void Start() {
		anim = GetComponent<Animator>();
		GetComponent<Rigidbody2D>().gravityScale = 0;
	}


		
	// Update is called once per frame
	void Update () {

		if(Input.anyKeyDown){
			flap = true;
			if(!GameScene.gameStart&&!GameScene.gameOver){
				GameScene.gameStart = true;
				GameObject.Find("Info").SetActive(false);
			
			}
		}

		

		if(GameScene.gameStart){
			// Gravity stays 0 until the first key press, so the player hovers before the game
			// starts.
			if(GetComponent<Rigidbody2D>().gravityScale == 0){
				GetComponent<Rigidbody2D>().gravityScale = 2;
			}
		}

		if(GameScene.gameOver){
			if(!isDead){
				isDead = true;
				anim.SetTrigger("dead");
				this.GetComponent<Rigidbody2D>().gravityScale = 3;
				anim.enabled = false;
				this.gameObject.GetComponent<SpriteRenderer>().sprite = deadSprite;

			}
			



		}






		
	}

	private void FixedUpdate(){
		if(flap && !GameScene.gameOver){
			flap = false;
			anim.SetTrigger("run");
			if(MenuScene.soundOn){
				GameScene.jumpSource.Play();
			}
			// Clearing velocity first gives every jump the same push, however fast the player is
			// falling.
			this.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			this.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, upForce));
			
		}
	}


}
