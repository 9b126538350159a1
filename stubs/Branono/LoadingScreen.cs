// Stand-in for the studio library's loading screen: a component that says when it is shown or hidden
// (its object is switched on and off by the game).
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	void OnEnable()
	{
		Debug.Log("LoadingScreen :: shown");
	}

	void OnDisable()
	{
		Debug.Log("LoadingScreen :: hidden");
	}
}
