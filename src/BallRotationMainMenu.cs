/*
 * Spins the object about its own position on two axes every frame at 100 degrees per second.
 */
using UnityEngine;

public class BallRotationMainMenu : MonoBehaviour {

	private float RotationSpeed = 100f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update()
	{
		float rotationAmount = Time.deltaTime * RotationSpeed;
		transform.RotateAround(transform.position,Vector3.forward,rotationAmount);
		transform.RotateAround(transform.position,Vector3.left,rotationAmount);
	}
}
