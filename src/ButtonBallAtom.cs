/*
 * Atom ball menu button: its active marker shows only while the shared "buttonMenu" preference is
 * 3, and CheckPreff unlocks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBallAtom : MonoBehaviour {
    public GameObject locked;
    public GameObject atomBall;
    public GameObject active;
    private Button myButton;

    // Use this for initialization
    void Start () {
        myButton = GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update () { 
        // The preference is polled every frame, so the marker hides as soon as another button
        // stores a different value.
        if (PlayerPrefs.GetInt("buttonMenu") == 3){
            active.gameObject.SetActive(true);          
        }else{
            active.gameObject.SetActive(false);
        }
    }

    public void Activate(){         
        PlayerPrefs.SetInt("buttonMenu", 3);
    }
    /// <summary>
    /// This relies on Start having already cached myButton.
    /// </summary>
    public void CheckPreff(){
        locked.gameObject.SetActive(false);
        atomBall.gameObject.SetActive(true);
        myButton.interactable = true;
    }
}
