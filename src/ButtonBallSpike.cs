/*
 * Spike ball menu button: its active marker is visible only while the shared "buttonMenu"
 * preference holds 2, and CheckPreff unlocks the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBallSpike : MonoBehaviour
{
    public GameObject locked;
    public GameObject spikeBall;
    public GameObject active;
    private Button myButton;

    // Use this for initialization
    void Start()
    {
        myButton = GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        // This is re-read each frame, so storing any other value from a sibling button hides this
        // marker.
        if (PlayerPrefs.GetInt("buttonMenu") == 2)
        {
            active.gameObject.SetActive(true);
        }
        else
        {
            active.gameObject.SetActive(false);
        }
    }

    public void Activate()
    {
        PlayerPrefs.SetInt("buttonMenu", 2);
    }
    /// <summary>
    /// This depends on myButton, which Start fills in.
    /// </summary>
    public void CheckPreff()
    {
        locked.gameObject.SetActive(false);
        spikeBall.gameObject.SetActive(true);
        myButton.interactable = true;
    }
}
