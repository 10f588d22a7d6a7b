using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserShoot : MonoBehaviour
{
    public GameObject laserBeam;
    public GameObject laserGun;
    public GameObject ball;
    private float laserSpeed = 5.0f;
    private float laserTimer = 10.0f;
    private float posXPaddle;
    private bool runLaser;
    private float timer;
	// Use this for initialization
	void Start () {
        laserGun.gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update ()
    {
        posXPaddle = this.transform.position.x;
        timer += Time.deltaTime;
        // Fires a pair at most once per second while runLaser is set.
        if (runLaser && timer >= 1)
        {
            InstantiateLaser();
            timer = 0;
        }
    }

    void InstantiateLaser(){
        // Two beams, 0.8 units either side of the paddle, at a fixed height of 1.4.
        GameObject laser = Instantiate(laserBeam, new Vector3((posXPaddle-0.8f),1.4f,0f), Quaternion.identity);
        GameObject laser2 = Instantiate(laserBeam, new Vector3((posXPaddle+0.8f),1.4f,0f), Quaternion.identity);
        laser.GetComponent<Rigidbody2D>().velocity = new Vector2(0, laserSpeed);
        laser2.GetComponent<Rigidbody2D>().velocity = new Vector2(0, laserSpeed);
    }

    IEnumerator TimeToStayActive(){
        yield return new WaitForSeconds(laserTimer);
        runLaser = false;
        laserGun.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches lasers on for 10 seconds; the first pair fires once the timer reaches 1 second.
    /// </summary>
    public void RunLaser(){
        runLaser = true;
        laserGun.gameObject.SetActive(true);
        // A new pickup drops the earlier pickup's shutdown and starts its own.
        StopAllCoroutines();
        StartCoroutine(TimeToStayActive());
    }

}
