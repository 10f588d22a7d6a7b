using UnityEngine;

/// <summary>
/// Breakable Brick Class
/// </summary>


public class BrickDestroy : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Function responsible for destroying the Brick.
    void OnCollisionEnter2D(Collision2D col) {
        //Substract by one the number of Bricks Left to finish Level.
        LevelManager.breakableCount--;
        // Every collision counts as one cleared brick, so this object must be destroyed in the
        // same call or a second hit would subtract again.
        Destroy(this.gameObject);
    }
}
