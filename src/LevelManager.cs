using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

	public static int breakableCount = 0;
	
	void Start () {
		// Scene 1 is the one LevelButton loads; it opens the level saved under "LL".
		if(SceneManager.GetActiveScene().buildIndex == 1)
		{
			SceneManager.LoadScene(PlayerPrefs.GetString("LL"));
		}
	}
	
	public void BrickDestoyed () {
		// With no breakable brick left the level is cleared, and the menu comes back.
		if(breakableCount <= 0)
		{
			SceneManager.LoadScene(0);
		}
	}
}
