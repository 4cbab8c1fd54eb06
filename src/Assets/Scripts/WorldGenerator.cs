/*
 * Moves a world segment left at speed while the game runs; once past x -35 it requests a
 * replacement and destroys itself.
 */
using UnityEngine;

public class WorldGenerator : MonoBehaviour {

	public float speed = 2f;


	void Start () {
	
	}
	

	void Update () {

		if(GameScene.gameStart){
			if(!GameScene.gameOver){
				this.gameObject.transform.Translate(Vector3.left*speed*Time.deltaTime);
				
				if(this.transform.position.x < -35){
					GameScene.canSpawn = true;
					Destroy(this.gameObject);
				}
			}
		}
	
	}
}
