/*
 * Turns a brick into a timed ice effect. Once the level has run 10.5 seconds and brick.colorChange
 * is 0, it hides the cube and collider and counts the brick as broken. For 10 seconds it then
 * shows the ice render, the ice play-space collider and the camera's FrostEffect, and finally
 * destroys the brick.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Ice Brick
/// </summary>
public class IceBrick : MonoBehaviour
{
    public GameObject iceRenderBrick;
    public GameObject iceColliderPlaySpace;
    public Brick brick;
    public GameObject mainCamera;
    public GameObject cube;
    /// <summary>
    /// This flag is per instance, unlike the static fire flag, so several ice bricks can run at
    /// once; it also stops this brick from triggering twice.
    /// </summary>
    private bool iceBallActive;
    private BoxCollider2D coll;
    private float timeToRunIce = 10.0f;

    void Start()
    {
        coll = GetComponent<BoxCollider2D>();
        iceBallActive = false;
    }

    void FixedUpdate()
    {
        // This runs every physics step, keeping the ice objects and FrostEffect in line with
        // iceBallActive.
        IceBallHit();
        if (Time.timeSinceLevelLoad > 10.5f && brick.colorChange == 0 && iceBallActive == false)
        {
            iceBallActive = true;
            //Function that manage object/brick to stay active since we hit.
            StartCoroutine(TimeToStayActive());
            cube.gameObject.SetActive(false);
            mainCamera.GetComponent<FrostEffect>().enabled = false;
            coll.enabled = false;
            LevelManager.breakableCount--;
        }
    }

    void IceBallHit()
    {
        if (iceBallActive)
        {
            iceRenderBrick.gameObject.SetActive(true);
            iceColliderPlaySpace.gameObject.SetActive(true);
            mainCamera.GetComponent<FrostEffect>().enabled = true;

        }
        else
        {
            iceBallActive = false;
            iceColliderPlaySpace.gameObject.SetActive(false);
            mainCamera.GetComponent<FrostEffect>().enabled = false;
        }
    }

    //Function End Time.
    IEnumerator TimeToStayActive()
    {
        yield return new WaitForSeconds(timeToRunIce);
        iceBallActive = false;
        iceRenderBrick.gameObject.SetActive(false);
        iceColliderPlaySpace.gameObject.SetActive(false);
        mainCamera.GetComponent<FrostEffect>().enabled = false;
        Destroy(brick.gameObject);
    }
}
