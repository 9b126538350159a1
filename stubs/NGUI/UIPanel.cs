// Stand-in for NGUI's UIPanel: holds alpha and depth; its view is the whole screen.
using UnityEngine;

public class UIPanel : UIRect
{
	float panelAlpha = 1f;

	public override float alpha
	{
		get { return panelAlpha; }
		set { panelAlpha = value; }
	}

	public Vector2 GetViewSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}
}
