/*
 * Scrolls two background copies left at scrollSpeed until game over, moving whichever copy has
 * fully left view to sit one width after the other.
 */
using UnityEngine;

public class BgScroller : MonoBehaviour {

	public float scrollSpeed;
	public GameObject Bg2;

	float widthX;
	GameObject Bg1;

	void Start () {
		Bg1 = this.gameObject;
		widthX = Bg1.GetComponent<Renderer>().bounds.size.x;

	}

	void Update () {
		if(!GameScene.gameOver){
			Vector3 direction = new Vector3(-scrollSpeed, 0, 0);

			Bg1.transform.Translate(direction*Time.deltaTime);
			Bg2.transform.Translate(direction*Time.deltaTime);

			// With width 20, Bg1 at -20.5 and Bg2 at -0.5, Bg1 jumps to 19.5; y and z are reset to
			// 0.
			if(Bg1.transform.position.x + widthX < 0){
				Bg1.transform.position = new Vector3(Bg2.transform.position.x + widthX, 0,0);
			} else if(Bg2.transform.position.x + widthX < 0) {
				Bg2.transform.position = new Vector3(Bg1.transform.position.x + widthX, 0,0);
			}
		}
		
	}
}
