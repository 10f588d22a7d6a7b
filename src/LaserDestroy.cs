/*
 * Laser shot that removes itself 2.05 seconds after spawning or on its first collision.
 */
using UnityEngine;

public class LaserDestroy : MonoBehaviour
{
    private float life = 2.05f;
    // Use this for initialization
    void Awake(){
    	Destroy(this.gameObject, life);
    }
    void OnCollisionEnter2D(Collision2D coll){
    	Destroy(this.gameObject);
    }
}
