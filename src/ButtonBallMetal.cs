/*
 * Metal ball menu button: its active marker is shown only while the shared "buttonMenu" preference
 * equals 4, and CheckPreff unlocks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBallMetal : MonoBehaviour
{
    public GameObject locked;
    public GameObject metalBall;
    public GameObject active;
    private Button myButton;

    // Use this for initialization
    void Start ()
    {
        myButton = GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update () { 
        // This is checked every frame, so picking another ball clears this marker on the next
        // frame.
        if (PlayerPrefs.GetInt("buttonMenu") == 4){
            active.gameObject.SetActive(true);          
        }else{
            active.gameObject.SetActive(false);
        }
    }

    public void Activate(){         
        PlayerPrefs.SetInt("buttonMenu", 4);
    }
    /// <summary>
    /// This needs Start to have run first, since myButton is set there.
    /// </summary>
    public void CheckPreff(){
        locked.gameObject.SetActive(false);
        metalBall.gameObject.SetActive(true);
        myButton.interactable = true;
    }
}
