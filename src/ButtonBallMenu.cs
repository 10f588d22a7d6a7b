using UnityEngine;

public class ButtonBallMenu : MonoBehaviour {
    public GameObject sphere;
    public GameObject active;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {   
        // Value 1 marks this ball as chosen; any other stored value, including the default 0 when
        // unset, hides the highlight.
        if (PlayerPrefs.GetInt("buttonMenu") == 1){
            active.gameObject.SetActive(true);         
        }else{
            active.gameObject.SetActive(false);
        }
    }

    public void activate(){         
        PlayerPrefs.SetInt("buttonMenu", 1);
    }
}
