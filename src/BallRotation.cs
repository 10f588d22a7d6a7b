/*
 * Spins the ball model about its own position on two axes, but only once the linked Ball has
 * launched.
 */
using UnityEngine;

public class BallRotation : MonoBehaviour {

	public Ball ball;
	
	private float RotationSpeed = 100;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update()
	{
		if(ball.hasStarted)
		{
			// This is 100 degrees per second, scaled by frame time.
			float rotationAmount = Time.deltaTime * RotationSpeed;
			transform.RotateAround(transform.position,Vector3.forward,rotationAmount);
			transform.RotateAround(transform.position,Vector3.left,rotationAmount);
		}
	}
}
