using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnablePlay : MonoBehaviour {

    public GameObject playSpace;
    public GameObject pauseButton;

    /// <summary>
    /// Hidden in Awake so the play space never shows for a frame before Start runs.
    /// </summary>
    void Awake()
    {
        playSpace.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine("EnablePlaySpace");
    }

    //Function that manages the functionality of Enabling/Disabling the level play game objects.
    private IEnumerator EnablePlaySpace(){
        // The level stays hidden for 10 seconds; the brick scripts wait for 10.5 seconds of level
        // time so their effects start only after this.
        yield return new WaitForSeconds(10);
        playSpace.gameObject.SetActive(enabled);
        pauseButton.gameObject.SetActive(true);

    }
}
