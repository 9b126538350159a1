/*
 * Tints the background camera each frame from the main camera's height between two beam objects,
 * and shifts the HUD sprites when a banner appears or disappears. Start looks the scene objects up
 * by name, so they must exist when it runs.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Branono;

public class LevelView : EventView
{
	public UnityEngine.Color colorTop = new Color(0.44f, 1f, 1f);
	public UnityEngine.Color colorBottom = new Color(0.44f, 1f, 1f);
	
	/// <summary>
	/// Keeps show and hide paired, so the HUD is shifted at most once in each direction.
	/// </summary>
	private bool bannerIsShow = false;
	
	private GameObject top;
	private GameObject bottom;
	private GameObject camera;
	private Camera background;
	
	private float posMin;
	private float posRange;
	
	protected override void Awake() 
	{	
		base.Awake();
    }
	protected override void Start() {
		base.Start();
		top = GameObject.Find("beam-horizontal-top");
		bottom = GameObject.Find("beam-horizontal-bottom");
		camera = GameObject.Find("Main Camera");
		background = GameObject.Find("BackgroundCamera").GetComponent<Camera>();
		posMin = bottom.transform.position.y;
		// posRange is the distance between the beams, not a position, so the ratio runs 0 to 1
		// between them.
		posRange = top.transform.position.y - bottom.transform.position.y;
	}
	
	private void Update() {
		if(camera != null && background != null) {
			// The ratio is 0 at the bottom beam and 1 at the top. With the bottom at 0 and the top
			// at 10, a camera at 5 gives 0.5, a colour halfway between colorBottom and colorTop;
			// Color.Lerp clamps ratios outside 0..1 to the end colours.
			float colorRatio = (camera.transform.position.y - posMin)/posRange;
			background.backgroundColor = Color.Lerp(colorBottom,colorTop, colorRatio);
		}
	}
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();
	}
	
	public void OnShowBannerFinish() {
		GameObject hud = GameObject.Find("HUD");
		if(hud != null && bannerIsShow == false) {
			foreach (UISprite sprite in hud.GetComponentsInChildren<UISprite>()) {
				// Lowering both anchor offsets by 100 moves each sprite down 100 units without
				// resizing it; OnHideBannerFinish adds the same amount back.
				sprite.topAnchor.absolute -= 100;
				sprite.bottomAnchor.absolute -= 100;
			}
			bannerIsShow = true;
		}
	}
	
	public void OnHideBannerFinish() {
		GameObject hud = GameObject.Find("HUD");
		if(hud != null && bannerIsShow == true) {
			foreach (UISprite sprite in hud.GetComponentsInChildren<UISprite>()) {
				sprite.topAnchor.absolute += 100;
				sprite.bottomAnchor.absolute += 100;
			}
			bannerIsShow = false;
		}
	}
}
