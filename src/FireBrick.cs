/*
 * Turns a brick into a timed fireball. Once the level has run 10.5 seconds and
 * thisBrick.colorChange is 0, it hides the cube, disables the collider, shows the fireball for 10
 * seconds, then destroys the brick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBrick : MonoBehaviour {

	public GameObject fireRenderBrick;
	public Brick thisBrick;
	public GameObject fireBall;
	public GameObject cube;
	private BoxCollider2D coll;
	private float timeToRunFlame = 10.0f;
	// Use this for initialization
	void Start () {
		coll = GetComponent<BoxCollider2D>();
	}
	// Update is called once per frame
	void FixedUpdate () {
		// Brick.fireBallActive is static, so while one fireball burns, no other FireBrick can
		// trigger.
		if(Time.timeSinceLevelLoad > 10.5f && thisBrick.colorChange == 0 && Brick.fireBallActive == false){
			StartCoroutine(TimeToStayActive());
			Brick.fireBallActive = true;
			cube.gameObject.SetActive(false);
			coll.enabled = false;
			FireBallHit();	
		}
	}

	void FireBallHit(){
		if(Brick.fireBallActive == true){
			fireRenderBrick.gameObject.SetActive(false);
			fireBall.gameObject.SetActive(true);
		} else {
			Brick.fireBallActive = false;
			fireBall.gameObject.SetActive(false);
		}
	}

	//Function End Time.
	IEnumerator TimeToStayActive(){
        // The brick is counted as broken at once, before the 10-second wait.
        LevelManager.breakableCount--;
		yield return new WaitForSeconds(timeToRunFlame);
		Brick.fireBallActive = false;
		fireBall.gameObject.SetActive(false);
		Destroy(thisBrick.gameObject);	
	}
}
