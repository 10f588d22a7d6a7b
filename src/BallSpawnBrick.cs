using UnityEngine;

public class BallSpawnBrick : MonoBehaviour {

	public Brick brickScript;
	public GameObject ball;
	public GameObject thisBrick;
	
	void Start () {
		
	}
	

	void Update ()
	{		
		// This fires once the brick reaches colour level 0, but never within the first second
		// after load.
		if((brickScript.colorChange == 0) && (Time.timeSinceLevelLoad > 1))
		{
			InstantiateBall();
		}
	}
	
	void InstantiateBall()
	{
		GameObject brickBall = Instantiate(ball,new Vector3(thisBrick.transform.position.x,thisBrick.transform.position.y, thisBrick.transform.position.z), Quaternion.identity);
			
		brickBall.GetComponent<Ball>().hasStarted = true;
		brickBall.GetComponent<Rigidbody2D>().velocity = new Vector2(8f,8f);
		
		// The brick is removed outside Brick's destroy path, so the count is dropped and the
		// level checked here. DestroyImmediate stops a second ball from spawning next frame.
		LevelManager.breakableCount--;
		brickScript.levelManager.BrickDestoyed();
		DestroyImmediate(thisBrick);
	}
}
