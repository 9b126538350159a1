/*
 * Wobbles the object's z rotation at intervals, using four chained rotation tweens.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour {

	TweenRotation t1;
	TweenRotation t2;
	TweenRotation t3;
	TweenRotation t4;

	/// <summary>
	/// Adds four new tweeners on each enable; OnDisable removes them and stops the shakes.
	/// </summary>
	void OnEnable () {
	
		t1 = gameObject.AddComponent<TweenRotation>();
		t2 = gameObject.AddComponent<TweenRotation>();
		t3 = gameObject.AddComponent<TweenRotation>();
		t4 = gameObject.AddComponent<TweenRotation>();


		t1.from = Vector3.zero;
		t1.to = new Vector3(0,0,2);
		t2.to = new Vector3(0,0,0);
		t2.from = new Vector3(0,0,2);
		t3.from = new Vector3(0,0,0);
		t3.to = new Vector3(0,0,-2);
		t4.from = new Vector3(0,0,-2);
		t4.to = new Vector3(0,0,0);

		t1.enabled = false;
		t2.enabled = false;
		t3.enabled = false;
		t4.enabled = false;
		
		t2.delay = 0.1f;
		t3.delay = 0.2f;
		t4.delay = 0.3f;

		// With delays of 0, 0.1, 0.2 and 0.3 seconds and durations of 0.1 seconds, the four tweens
		// run back to back: 0 to 2 degrees, back to 0, to -2, then back to 0, in 0.4 seconds.
		t1.duration = t2.duration = t3.duration = t4.duration = 0.1f;
		
		Invoke ("startShake",1f);
		// Each startShake schedules itself again 4 seconds later, so these two calls start two
		// loops that shake at 1, 1.4, 5, 5.4 seconds and so on.
		Invoke ("startShake",1.4f);
	}

	void startShake()
	{
		t1.enabled = true;
		t2.enabled = true;
		t3.enabled = true;
		t4.enabled = true;


		// Resetting each tween makes the whole sequence replay from its first value.
		t1.ResetToBeginning();
		t2.ResetToBeginning();
		t3.ResetToBeginning();
		t4.ResetToBeginning();
		
		Invoke ("startShake",4);
	}

	void OnDisable () {
		CancelInvoke ("startShake");
		Destroy (t1);
		Destroy (t2);
		Destroy (t3);
		Destroy (t4);
	}
}
