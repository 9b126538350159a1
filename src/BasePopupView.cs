/*
 * Shared popup behaviour: an optional close button, a scale-in tween on open, scaling fitted to
 * the screen, and a reverse animation on close. The close animation ends by dispatching HIDDEN and
 * destroying the popup's parent object. Awake builds the tween disabled, Start sizes the popup and
 * enables the tween, and Hide plays it backwards.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class BasePopupView : EventView
{
	public const string PRESS_CLOSE_BUTTON = "BasePopupView.pressCloseButton";
	public const string HIDDEN = "BasePopupView.hidden";
	protected GameObject closeButton;
	protected TweenScale tweenScale;
	protected float popupRatio;
	/// <summary>
	/// When false, Start skips the opening tween and Hide closes at once without animating.
	/// </summary>
	protected bool anim = true;

	protected override void Awake(){
		base.Awake();
		// config
		if (transform.FindChild ("closeButton")) {
			closeButton = transform.FindChild ("closeButton").gameObject;
		}
		
		// hook up all button presses
		if (closeButton) {
			UIEventListener.Get (closeButton).onClick += CloseButtonClick;
		}
		
		gameObject.AddComponent<TweenScale> ();
		tweenScale = gameObject.GetComponent<TweenScale> ();
		tweenScale.duration = 0.2f;
		tweenScale.from = Vector3.zero;
		tweenScale.to = Vector3.one;
			
		gameObject.AddComponent<TweenAlpha> ();
			
		// Disabled so the tween cannot play before Resize has set its target scale in Start.
		tweenScale.enabled = false;
	}

	protected override void Start(){
		base.Start();
		Resize();
		AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/8 popup open", false, 1, null);
		if (this.anim) {
			Show ();
		}
	}

	protected virtual void Resize(){		
		int manHeight = GetComponentInParent<UIRoot>().manualHeight;
		float factor = 1f;
		if (manHeight == 768){
			factor = 1.5f;
		}
		GameObject background = transform.FindChild("background").gameObject;
		// Example: manualHeight 768 and a 768-high panel give heightFactor 1.5. A 900-wide
		// background then counts as 600, and an 800-pixel screen gives 720 / 600 = 1.2, which is
		// the cap.
		float heightFactor = factor * manHeight / GetComponent<UIPanel>().GetViewSize().y;
		popupRatio = Screen.width * 0.9f / (background.GetComponent<UISprite>().width / heightFactor);
		if (popupRatio > 1.2f) {
			popupRatio = 1.2f;
		}
		transform.localScale = new Vector3 (popupRatio, popupRatio, 1);
		// The open tween must end at the fitted scale, not at one, or the popup would jump to
		// unscaled size when the tween finishes.
		tweenScale.to = new Vector3 (popupRatio, popupRatio, 1);
	}

	protected virtual void Show()
	{
		tweenScale.enabled = true;
	}

	public void CloseButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CLOSE_BUTTON);
	}


	public void Hide()
	{
		AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/7 popup close", false, 1, null);
		
		if (!this.anim) {
			hidden ();
			return;
		}

		// Requires an object tagged PopupBackground; it fades from 0.5 to 0 over the same 0.2 s as
		// the scale tween.
		GameObject bg = GameObject.FindGameObjectWithTag ("PopupBackground");
		bg.AddComponent<TweenAlpha> ();
		bg.GetComponent<TweenAlpha> ().to = 0f;
		bg.GetComponent<TweenAlpha> ().from = 0.5f;
		bg.GetComponent<TweenAlpha> ().duration = 0.2f;
		tweenScale.enabled = true;
		tweenScale.PlayReverse ();
		tweenScale.AddOnFinished (hidden);
	}

	private void hidden(){
		dispatcher.Dispatch(HIDDEN);
		// Destroys the parent, so each popup must sit under its own container object.
		Destroy (transform.parent.gameObject);
	}
}
