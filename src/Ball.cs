/*
 * Drives the player's ball: before launch it rides on the paddle at the offset recorded in Start,
 * a left click launches it, and FixedUpdate then holds its speed near a fixed value. Collisions
 * after launch play a sound and add a small random nudge. BallCheck shows one of five skin
 * objects, chosen by a saved menu setting.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	public Paddle paddle;
	public bool hasStarted = false;
	public GameObject sphere;
	public GameObject atom;
	public GameObject spike;
	public GameObject metal;
	public GameObject wood;
	
	// Use this for initialization
	private Vector3 paddleToBallVector;
	Rigidbody2D rb;
	void Start () {		
		// The offset is taken from the scene layout, so the ball keeps its placed distance from
		// the paddle until launch.
		paddleToBallVector = this.transform.position - paddle.transform.position;
		
		rb = GetComponent<Rigidbody2D>();
		
		BallCheck();
	}
	
	void FixedUpdate()
	{
		float ballSpeed = rb.velocity.magnitude;
		
		// A speed above 9.5 becomes 10.5 (12 or 10 both become 10.5), and one below becomes 9.5 (5
		// becomes 9.5). A ball at rest stays at rest, since a zero vector normalizes to zero.
		if(ballSpeed > 9.5f)
		{
			rb.velocity = rb.velocity.normalized*10.5f;	
		}
		if(ballSpeed < 9.5f)
		{
			ballSpeed = 9.5f;
			rb.velocity = rb.velocity.normalized*ballSpeed;	
		}
	}
	void Update () {
		
		if(!hasStarted)
		{
			this.transform.position = paddle.transform.position + paddleToBallVector;
			
			if(Input.GetMouseButtonDown(0))
			{
				hasStarted = true;
				// Launches mostly upward with a slight rightward drift.
				this.GetComponent<Rigidbody2D>().velocity = new Vector2(2f,16f);
			}
			
		}
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		
		if(collision.gameObject.tag == "Ball")
		{
			// Balls tagged "Ball" pass through each other from then on.
			Physics2D.IgnoreCollision(collision.collider, GetComponent<Collider2D>());
		}
		
		// x is in 0 to 0.5 and y in -0.5 to 0, which nudges the ball right and down so it does not
		// stay on a repeating path.
		Vector2 tweak = new Vector2(Random.Range(0f, 0.5f), Random.Range(0f, -0.5f));
		
		if(hasStarted)
		{
			GetComponent<AudioSource>().Play();
			GetComponent<Rigidbody2D>().velocity += tweak;
		}
	}
	
	void BallCheck()
	{
		// PlayerPrefs.GetInt returns 0 for an unset key, so with no saved choice no skin matches
		// in the checks below.
		if(PlayerPrefs.GetInt("buttonMenu") == 1)
		{
			sphere.gameObject.SetActive(true);
		}
		else
		{
			sphere.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("buttonMenu") == 2)
		{
			spike.gameObject.SetActive(true);
		}
		else
		{
			spike.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("buttonMenu") == 3)
		{
			atom.gameObject.SetActive(true);
		}
		else
		{
			atom.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("buttonMenu") == 4)
		{
			metal.gameObject.SetActive(true);
		}
		else
		{
			metal.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("buttonMenu") == 5)
		{
			wood.gameObject.SetActive(true);
		}
		else
		{
			wood.gameObject.SetActive(false);
		}
		
		// Any value outside 2 to 5, including 0 or an unknown number, falls back to the sphere.
		if(PlayerPrefs.GetInt("buttonMenu") != 2 && PlayerPrefs.GetInt("buttonMenu") != 3 && PlayerPrefs.GetInt("buttonMenu") != 4 && PlayerPrefs.GetInt("buttonMenu") != 5)
		{
			sphere.gameObject.SetActive(true);
		}
	}
}
