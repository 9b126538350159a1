// Stand-in for the Adjust SDK: tracking an event prints its token.
using System.Collections.Generic;
using UnityEngine;

public static class Adjust
{
	public static void trackEvent(string eventToken, Dictionary<string, string> parameters = null)
	{
		Debug.Log("Adjust: event " + eventToken);
	}
}
