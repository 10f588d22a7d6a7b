/*
 * Level select button: Start copies the label text, and LevelLoad saves it under the "LL"
 * preference before loading the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class LevelButton : MonoBehaviour {

    public Text levelText;
    public int unlocked;
    private string levelLoad;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    // Use this for initialization
    public void Start () {
    levelLoad = levelText.text;
	}


    public void LevelLoad()
    {
        PlayerPrefs.SetString("LL", levelLoad);
        SceneManager.LoadScene(1);
    }
}
