/*
 * Victory popup that resizes the pigeon sprite in three tween steps, starts the star animation and
 * reports continue and share clicks. Awake adds disabled height and width tweens and chains
 * launchTween to the height tween's finish. Start sets the time scale to 1 and fires the first
 * step, and each finished height tween then triggers the next step until tweenStep reaches 3.
 * onShare marks sharing as done.
 */
using System;
using UnityEngine;

public class WinPopupView : BasePopupView
{
	public const String PRESS_CONTINUE_BUTTON = "WinPopupView.pressContinueButton";
	public const String PRESS_SHARE_BUTTON = "WinPopupView.pressRestartButton";
	
	private DBSprite stars; 
	private GameObject pigeonGround;
	
	private TweenHeight tweenH;
	private TweenWidth tweenW;
	
	private int tweenStep = 0;
	
	public UILabel title;
	public UILabel winText;
	public UILabel shareText;
	
	protected override void Awake() 
	{	
		base.Awake();
		GameObject continueButton = transform.FindChild("continueButton").gameObject;
		UIEventListener.Get(continueButton).onClick	+= ContinueButtonClick;
		GameObject shareButton = transform.FindChild("shareButton").gameObject;
		UIEventListener.Get(shareButton).onClick	+= ShareButtonClick;
		
		this.stars = transform.FindChild("stars").GetComponent<DBSprite>();
		
		this.pigeonGround = transform.FindChild("pigeonGround").gameObject;
		this.pigeonGround.AddComponent<TweenHeight>();
		this.pigeonGround.AddComponent<TweenWidth>();
		this.tweenH = this.pigeonGround.GetComponent<TweenHeight>();
		this.tweenW = this.pigeonGround.GetComponent<TweenWidth>();
		
		// Disabled so that neither tween plays before launchTween has set its values.
		this.tweenH.enabled = false;
		this.tweenW.enabled = false;
		
		// Only the height tween drives the chain; both tweens get the same duration at each step,
		// so the width tween finishes at the same time.
		this.tweenH.AddOnFinished(this.launchTween);
		
		this.title.text = Branono.ServiceLocator.Instance.Localization.Get("WELL DONE!").ToUpper();
		this.winText.text = Branono.ServiceLocator.Instance.Localization.Get("You completed this level in");
		this.shareText.text = Branono.ServiceLocator.Instance.Localization.Get("Share");
	
	}
	
	override protected void Resize() {
		GameObject bg = transform.FindChild("background").gameObject;
		int totalHeight = transform.GetComponentInParent<UIRoot>().manualHeight;
		float totalRatio = 1.5f * totalHeight / GetComponent<UIPanel>().GetViewSize().y;
		
		// Unlike the other popups this one has no 1.2 cap, so a wide screen can scale it beyond
		// 1.2.
		this.popupRatio = Screen.width * 0.9f / (bg.GetComponent<UISprite>().width/totalRatio);
		this.transform.localScale = new Vector3(popupRatio, popupRatio , 1);
		this.tweenScale.to = new Vector3(popupRatio, popupRatio , 1);
	}
	
	private void launchTween()
	{
		// Step 3 ends the chain; without this return, each finish callback would replay the last
		// tween again.
		if(tweenStep == 3) {
			return;
		}
		
		// Rewinding before changing from and to makes each step start from its own from value.
		this.tweenH.ResetToBeginning();
		this.tweenW.ResetToBeginning();
		
		switch(tweenStep) {
			// Width goes 272, 204, 329 and back to 272 while height goes 59, 312 and 272, so the
			// sprite ends at 272 by 272.
			case 0:
			this.tweenH.duration = 0.3f;
			this.tweenW.duration = 0.3f;
			this.tweenW.from = 272;
			this.tweenW.to = 204;
			this.tweenH.from = 59;
			this.tweenH.to = 312;
			break;
			case 1:
			this.tweenH.duration = 0.2f;
			this.tweenW.duration = 0.2f;
			this.tweenW.from = 204;
			this.tweenW.to = 329;
			this.tweenH.from = 312;
			this.tweenH.to = 272;
			break;
			case 2:
			this.stars.PlayAnimation("star1");
			this.tweenH.duration = 0.2f;
			this.tweenW.duration = 0.2f;
			this.tweenW.from = 329;
			this.tweenW.to = 272;
			this.tweenH.from = 272;
			this.tweenH.to = 272;
			break;
		}
		
		tweenStep++;
		
		this.tweenH.PlayForward();
		this.tweenW.PlayForward();
	}
	
	protected override void Start()
	{
		base.Start();
		PlayPigeon();
		AudioEngine.Instance.PlaySound("Sounds/Fx/8 jingles/1 jingle victory roucoulement");
	}
	
	protected void PlayPigeon() {
		// Restores normal game speed, undoing a time scale of 0 left by a pausing popup.
		Time.timeScale = 1f;
		launchTween();
	}
	
	public void ContinueButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CONTINUE_BUTTON);
	}
	
	public void ShareButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_SHARE_BUTTON);
	}
	
	public void onShare()
	{
		GameObject shareButton = transform.FindChild("shareButton").gameObject;
		shareButton.transform.FindChild("checkSprite").gameObject.SetActive(true);
		this.shareText.text = string.Empty;
		// Disabling the collider stops further share clicks once sharing has been confirmed.
		shareButton.GetComponent<BoxCollider2D>().enabled = false;
	}	
}
