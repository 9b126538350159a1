// Stand-in for NGUI's NGUITools: the helpers the game calls (activation, adding a child, raising depth).
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	// Instantiates prefab under parent, keeping the prefab's local position, rotation and scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			Vector3 pos = t.localPosition;
			Quaternion rot = t.localRotation;
			Vector3 scale = t.localScale;
			t.parent = parent.transform;
			t.localPosition = pos;
			t.localRotation = rot;
			t.localScale = scale;
			go.layer = parent.layer;
		}
		return go;
	}

	// Puts the object's panels (or its widgets when it has no panel) above every other one in the scene.
	public static void BringForward(GameObject go)
	{
		UIRect[] own = go.GetComponentsInChildren<UIPanel>();
		UIRect[] all = Object.FindObjectsOfType<UIPanel>();
		if (own.Length == 0)
		{
			own = go.GetComponentsInChildren<UIWidget>();
			all = Object.FindObjectsOfType<UIWidget>();
		}
		if (own.Length == 0) return;
		int top = -1;
		int low = int.MaxValue;
		foreach (UIRect r in all)
		{
			if (System.Array.IndexOf(own, r) < 0 && r.depth > top) top = r.depth;
		}
		foreach (UIRect r in own)
		{
			if (r.depth < low) low = r.depth;
		}
		if (low > top) return;
		foreach (UIRect r in own)
		{
			r.depth += top + 1 - low;
		}
	}
}
