using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountButtons : MonoBehaviour {
    /// <summary>
    /// Filled in the Inspector; nothing here reads it.
    /// </summary>
    public List<Button> listButtons = new List<Button>();

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
