using UnityEngine;

public class Paddle : MonoBehaviour {

	// Width of the play area in world units, which the screen's width maps onto.
	public float playAreaWidth = 16f;
	
	void Start () {
	
	}
	
	void Update () {
		// The paddle's x follows the mouse across the screen; y and z stay.
		Vector3 paddlePos = this.transform.position;
		paddlePos.x = Input.mousePosition.x / Screen.width * playAreaWidth;
		this.transform.position = paddlePos;
	}
}
