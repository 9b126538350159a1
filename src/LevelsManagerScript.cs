using UnityEngine;

/// <summary>
/// Places the player balloon at the level's start point, then clears the stored position.
/// </summary>
public class LevelsManagerScript : MonoBehaviour {

	private bool initialized = false;
	
	void Awake() {

		// On détruit la star start
		GameObject startPoint = GameObject.FindWithTag("StartPoint");
		// The start marker's position is stored before the marker is destroyed; the balloon is
		// spawned from the stored value.
		StarScript.lastCaughedStarPosition = startPoint.transform.position;
		Destroy(startPoint);


		// instantiate player balloon
		GameObject balloon = (GameObject) Instantiate(Resources.Load(Balloon.CurrentBalloon.prefabLocation), StarScript.lastCaughedStarPosition, Quaternion.identity);

		// let camera follow player balloon
		Camera.main.GetComponent<CameraScript>().followObject = balloon.transform.Find("ballon").gameObject;
	
	}
	
	// Use this for initialization
	void Start () {

		// Start runs after every Awake, so the start position is used for spawning and then reset.
		StarScript.lastCaughedStarPosition = Vector3.zero;

		PlayerPrefs.SetString("lastPlayedLevelName", Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy() {
	}
}
