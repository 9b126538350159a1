using UnityEngine;

public class TestDB : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Plays a looping animation on this object's DBSprite.
		DBSprite db = GetComponent<DBSprite>();
		db.PlayAnimation("electro_on",true,-1);
		

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
