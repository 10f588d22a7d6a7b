/*
 * Destroys this object after 16 seconds once the brick has one hit left.
 */
using UnityEngine;

public class BlueIceDestroy : MonoBehaviour {

	public Brick brick;
	void Start () {
	
	}
	

	void Update () 
	{	
		if((Time.timeSinceLevelLoad > 16) && (brick.colorChange == 0))
		{
			Destroy(gameObject);
		}
	}
}
