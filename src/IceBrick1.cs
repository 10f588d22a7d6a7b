/*
 * Same timed ice effect as IceBrick, but driving the camera's FrostEffect1. After 10.5 seconds of
 * level time with brick.colorChange at 0, it removes the cube and collider, counts the brick as
 * broken, shows the ice objects for 10 seconds, then destroys the brick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceBrick1 : MonoBehaviour {

	public GameObject iceRenderBrick;
	public GameObject iceColliderPlaySpace;
	public Brick brick;
	public GameObject mainCamera;
	public GameObject cube;
	private bool iceBallActive;
	private BoxCollider2D coll;
	private float timeToRunIce = 10.0f;
	// Use this for initialization
	void Start () {
		coll = GetComponent<BoxCollider2D>();
		iceBallActive = false;
	}
	// Update is called once per frame
	void FixedUpdate () {
		// This is called before the trigger check, so the ice objects appear on the step after
		// iceBallActive turns true.
		IceBallHit();
		if(Time.timeSinceLevelLoad > 10.5f && brick.colorChange == 0 && iceBallActive == false){
			iceBallActive = true;
			StartCoroutine(TimeToStayActive());
			cube.gameObject.SetActive(false);
			mainCamera.GetComponent<FrostEffect1>().enabled = false;
			coll.enabled = false;
			LevelManager.breakableCount--;
		}
	}

	void IceBallHit(){
		if(iceBallActive){
			iceRenderBrick.gameObject.SetActive(true);
			iceColliderPlaySpace.gameObject.SetActive(true);
			mainCamera.GetComponent<FrostEffect1>().enabled = true;
		} else {
			iceBallActive = false;
			iceColliderPlaySpace.gameObject.SetActive(false);
			mainCamera.GetComponent<FrostEffect1>().enabled = false;
		}
	}

	//Function End Time.
	IEnumerator TimeToStayActive(){
		// After the wait, it clears the flag and hides every ice object before the brick is
		// destroyed.
		yield return new WaitForSeconds(timeToRunIce);
		iceBallActive = false;
		iceRenderBrick.gameObject.SetActive(false);
		iceColliderPlaySpace.gameObject.SetActive(false);
		mainCamera.GetComponent<FrostEffect1>().enabled = false;
		Destroy(brick.gameObject);
	}
}
