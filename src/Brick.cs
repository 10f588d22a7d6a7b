/*
 * Brick tracks the hits a brick has left, recolors it to match, and destroys it on the last hit,
 * updating LevelManager's breakable count. The inspector value of colorChange sets the hit budget,
 * and afterwards colorChange holds the hits left before the final one, which other scripts read.
 * The static fireBallActive, shared by every brick, makes any hit destroy a breakable brick.
 */
using UnityEngine;

public class Brick : MonoBehaviour {
	
	public AudioClip crack;
	public GameObject smoke;
	public GameObject cube;
	private int maxHits;
	private int timesHit;
	public LevelManager levelManager;
	private bool isBreakable;
	private Renderer rend;
	public static bool fireBallActive = false;
	public int colorChange =1;

	
	void Start () {
		// Each brick's Start resets the shared flag, so a fireball never carries into a newly
		// loaded level.
		fireBallActive = false;
		rend = cube.GetComponent<Renderer>();
		isBreakable = (this.tag == "Breakable");
		if(isBreakable)
		{
			LevelManager.breakableCount++;
		}
		// For example, colorChange 2 gives 3 hits: yellow, then blue after one hit, green after
		// two, destroyed on the third.
		maxHits = colorChange + 1;
		ChangeColor();
		timesHit = 0;	
	}
	
	void Update () {
		if(isBreakable)
		{
			ChangeColor();	
		}
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
		// The sound plays on every collision, unbreakable bricks included.
		AudioSource.PlayClipAtPoint(crack, transform.position, 0.8f);
		
		if(isBreakable && fireBallActive == false)
		{
			HandleHits();
		}
		else if(isBreakable && fireBallActive == true)
		{
			OneHitKill();
		}
	}
	
	void OneHitKill()
	{
		timesHit++;
		// With the fireball active the first hit always destroys the brick. colorChange is set
		// below 0 before that, so readers see the brick gone this frame and none takes it over.
		maxHits = 1;
		if(timesHit >= maxHits)
		{
			colorChange = -1;
			LevelManager.breakableCount--;
			levelManager.BrickDestoyed();
			PuffSmoke();
			Destroy(gameObject);
		}
	}
	
	void HandleHits()
	{
		timesHit++;
		if(timesHit >= maxHits)
		{
			LevelManager.breakableCount--;
			levelManager.BrickDestoyed();
			PuffSmoke();
			Destroy(gameObject);
		}
	}
	
	void PuffSmoke()
	{
		GameObject smokePuff = Instantiate(smoke,this.transform.position,Quaternion.identity);
		smokePuff.GetComponent<ParticleSystem>().startColor = gameObject.GetComponent<SpriteRenderer>().color;
	}

	public void ChangeColor()
	{
		// Values outside 0 to 3 leave the material color unchanged.
		colorChange = maxHits - 1 - timesHit; 
		
		if(colorChange == 3)
		{
			rend.material.color = Color.red;
		}
		
		if(colorChange == 2)
		{
			rend.material.color = Color.yellow;
		}
		
		if(colorChange == 1)
		{
			rend.material.color = Color.blue;
		}
		
		if(colorChange == 0)
		{
			rend.material.color = Color.green;
		}
	}
	
}
