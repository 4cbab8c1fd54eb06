using UnityEngine;

public class WorldGenerator : MonoBehaviour {

	public float speed = 2f;


	void Start () {
	
	}
	

	void Update () {

		if(GameScene.gameStart){
			if(!GameScene.gameOver){
				Vector3 currentPos = new Vector3(-1,0,0);
				
				this.gameObject.transform.Translate(currentPos*speed*Time.deltaTime);
				
				if(this.transform.position.x < -35){
					GameScene.canSpawn = true;
					Destroy(this.gameObject);
				}
			}
		}
	
	}
}
