using UnityEngine;

public class SwapContainer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This container only starts the next scene once it loads.
		UnityProjectTemplate.Main.startNewScene();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
