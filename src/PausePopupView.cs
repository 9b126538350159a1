/*
 * Pause popup. Awake wires the continue, restart and quit buttons to events with no payload, Start
 * sets Time.timeScale to 0 after the base start, and Resize fits the popup to the screen width.
 * Each click only dispatches; this view does not restore the time scale itself.
 */
using UnityEngine;


public class PausePopupView : BasePopupView
{
	#region const
	public const string PRESS_CONTINUE_BUTTON = "PausePopupView.pressContinueButton";
	public const string PRESS_RESTART_BUTTON = "PausePopupView.pressRestartButton";
	public const string PRESS_QUIT_BUTTON = "PausePopupView.pressQuitButton";
	#endregion
	
	#region public var
	public UILabel title;
	#endregion

	public PausePopupView ()
	{
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		
		GameObject continueButton = transform.FindChild ("ContinueButton").gameObject;
		UIEventListener.Get (continueButton).onClick += ContinueButtonClick;
		
		GameObject restartButton = transform.FindChild ("RestartButton").gameObject;
		UIEventListener.Get (restartButton).onClick += RestartButtonClick;
		
		GameObject quitButton = transform.FindChild ("QuitButton").gameObject;
		UIEventListener.Get (quitButton).onClick += QuitButtonClick;
		
		title.text = Branono.ServiceLocator.Instance.Localization.Get ("Pause");
	}

	protected override void Start ()
	{
		base.Start ();
		
		// Runs after base.Start and freezes time-scaled updates and physics while the popup is
		// open.
		Time.timeScale = 0;
	}
    
    protected override void Resize()
    {
        GameObject background = transform.FindChild("background").gameObject;

        var manualHeight = transform.GetComponentInParent<UIRoot>().manualHeight;
        var pixelSizeAdjustment = 1.5f * manualHeight / GetComponent<UIPanel>().GetViewSize().y;
        // Fits the background to 90% of the screen width, capped at 1.2. Example: manualHeight 960
        // over a view height of 960 gives 1.5, so an 800-wide sprite is about 533 screen pixels; a
        // 540-pixel screen gives 486 / 533 ≈ 0.91, which is kept.
        popupRatio = (Screen.width * 0.9f) / (background.GetComponent<UISprite>().width / pixelSizeAdjustment);
        if (popupRatio > 1.2f)
        {
            popupRatio = 1.2f;
        }

        transform.localScale = new Vector3(popupRatio, popupRatio, 1);
        // The tween's end scale matches the transform, so the opening animation finishes at the
        // fitted size.
        tweenScale.to = new Vector3(popupRatio, popupRatio, 1);

    }

	public void ContinueButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_CONTINUE_BUTTON);
	}
	
	public void RestartButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_RESTART_BUTTON);
	}
	
	public void QuitButtonClick(GameObject go)
	{
		dispatcher.Dispatch (PRESS_QUIT_BUTTON);
	}
}
