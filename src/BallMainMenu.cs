/*
 * Starts a menu ball moving at (2, 4).
 */
using UnityEngine;

public class BallMainMenu : MonoBehaviour {

	void Start () {
		GetComponent<Rigidbody2D>().velocity = new Vector2(2f,4f);
	}
	
	
	void Update () {
	
	}


}
