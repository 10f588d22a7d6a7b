/*
 * Wood ball menu button: its active marker shows only while the shared "buttonMenu" preference is
 * 5, and CheckPreff unlocks the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBallWood : MonoBehaviour {
    public GameObject locked;
    public GameObject woodBall;
    public GameObject active;
    private Button myButton;

    // Use this for initialization
    void Start () {
        myButton = GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update () { 
        // This is polled every frame, so when another button writes its own value this marker
        // turns off.
        if (PlayerPrefs.GetInt("buttonMenu") == 5){
            active.gameObject.SetActive(true);          
        }else{
            active.gameObject.SetActive(false);
        }
    }

    public void Activate(){         
        PlayerPrefs.SetInt("buttonMenu", 5);
    }
    /// <summary>
    /// This uses myButton, so it needs Start to have run.
    /// </summary>
    public void CheckPreff(){
        locked.gameObject.SetActive(false);
        woodBall.gameObject.SetActive(true);
        myButton.interactable = true;
    }
}
