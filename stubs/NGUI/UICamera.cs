// Stand-in for NGUI's UICamera: no ray casts; Notify delivers an event the host reports on an object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// A click does not reach an inactive object, one whose 2D collider is off, or anything while UIEventListener.enabled is false.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (funcName == "OnClick")
		{
			if (!UIEventListener.enabled) return;
			Collider2D col = go.GetComponent<Collider2D>();
			if (col != null && !col.enabled) return;
		}
		go.SendMessage(funcName, obj);
	}
}
