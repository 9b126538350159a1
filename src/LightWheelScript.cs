/*
 * Blinks the light child: every frames Update calls it flips activeState and applies it, so 60
 * frames at 60 fps toggles once a second.
 */
using UnityEngine;

public class LightWheelScript : MonoBehaviour {

	public bool activeState;
	private Transform light;
	private int count;
	public int frames = 60;

	void Start () {
		light = transform.FindChild("light");
		light.gameObject.SetActive(activeState);
	}
	
	void Update () {
		count++;
		if(count == frames)
		{
			count = 0;
			activeState = !activeState;
			light.gameObject.SetActive(activeState);
		}
	}
}
