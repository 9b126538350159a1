/*
 * A defeat popup offering a paid patch to continue. Awake wires the validation button, shows a
 * fixed price of 40, localizes the texts and picks one of three random tips. Start plays the
 * defeat jingle and pauses game time, and Resize fits the popup to the screen width with a 1.2
 * cap. Clicks only dispatch events.
 */
using System;
using UnityEngine;

public class SecondChancePopupView : BasePopupView
{
	public const String PRESS_VALIDATION_BUTTON = "SecondChancePopupView.pressValidationButton";
	public const String PRESS_CLOSE_BUTTON = "SecondChancePopupView.pressCloseButton";
	
	public UILabel title;
	public UILabel subtitle;
	public UILabel tipsTitle;
	public UILabel tipsText;
	public UILabel price;
	
	protected override void Awake() 
	{	
		base.Awake();
		GameObject validationButton = transform.FindChild("validationButton").gameObject;
		UIEventListener.Get(validationButton).onClick	+= ValidationButtonClick;
	
		price.text = 40.ToString();
		title.text = Branono.ServiceLocator.Instance.Localization.Get("Oops!");
		subtitle.text = Branono.ServiceLocator.Instance.Localization.Get("Would you like to use a patch and continue the game?");
		tipsTitle.text = Branono.ServiceLocator.Instance.Localization.Get("Tips");
		// The integer Range excludes its upper bound, so tipIndex is 0, 1 or 2 and one of the
		// three cases always runs.
		int tipIndex = UnityEngine.Random.Range(0,3);
		switch(tipIndex)
		{
		case 0:
			tipsText.text = Branono.ServiceLocator.Instance.Localization.Get("The patch lets you go back to the level's last checkpoint.");
			break;
		case 1:
			tipsText.text = Branono.ServiceLocator.Instance.Localization.Get("The patch lets you keep your balloon's bonuses.");
			break;
		case 2:
			tipsText.text = Branono.ServiceLocator.Instance.Localization.Get("The patch lets you play again without waiting.");
			break;
			
		}
		
	}
	
	protected override void Start()
	{
		base.Start();
		AudioEngine.Instance.PlaySound("Sounds/Fx/8 jingles/2b jingle defeat");
		// Pauses time-scaled updates while the popup is shown; the popup itself does not restore
		// the time scale.
		Time.timeScale = 0f;
	}
	
	public void ValidationButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_VALIDATION_BUTTON);
	}
	
	public void CloseButtonClick(GameObject go)
	{
		dispatcher.Dispatch(PRESS_CLOSE_BUTTON);
	}
	
	override protected void Resize() {
		GameObject bg = transform.FindChild("background").gameObject;
		int totalHeight = transform.GetComponentInParent<UIRoot>().manualHeight;
		float totalRatio = 1.5f * totalHeight / GetComponent<UIPanel>().GetViewSize().y;
		
		// Works the same way as the reward popup: a 600-wide background at totalRatio 1.5 on an
		// 800-pixel screen gives 720 / 400 = 1.8, which is capped to 1.2.
		this.popupRatio = Screen.width * 0.9f / (bg.GetComponent<UISprite>().width/totalRatio);
		if(popupRatio>1.2) {
			popupRatio = 1.2f;
		}
		
		this.transform.localScale = new Vector3(popupRatio, popupRatio , 1);
		this.tweenScale.to = new Vector3(popupRatio,popupRatio, 1);
	}
}
