/*
 * Builds the win popup. On register it fills the time and score labels from MoveScript.playedTime,
 * sends tracking events keyed on the level id, and routes continue and close presses to the Wheel
 * scene. Sharing subscribes to FacebookEvent.SHARED for one share only, and removal drops that
 * listener too in case no reply came.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Facebook;
using Facebook.MiniJSON;
using Branono;
using strange.extensions.dispatcher.eventdispatcher.api;

public class WinPopupMediator : EventMediator 
{
	[Inject]
	public WinPopupView view {get;set;}

	
	public WinPopupMediator() 
	{}
	
	public override void OnRegister()
	{		
		view.dispatcher.AddListener(WinPopupView.PRESS_CONTINUE_BUTTON, OnContinueButtonClick);
		view.dispatcher.AddListener(WinPopupView.PRESS_SHARE_BUTTON, OnShareButtonClick);
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnContinueButtonClick);
		
		
		// Shows the time as mm:ss. For example, 125.4 s rounds to 125, minutes = floor(125/60) = 2
		// shown as "02", seconds = 125 - 120 = 5 shown as ":05", giving "02:05". Minutes of 10 or
		// more get no padding.
		UILabel timeLabel = view.transform.FindChild("timeSpentText").GetComponent<UILabel>();
		float minutes = Mathf.Floor(Mathf.Round(MoveScript.playedTime) / 60);
		if (minutes < 10) {
			timeLabel.text = "0" + minutes;
		} else {
			timeLabel.text = "" + minutes;
		}
		
		
		float seconds = Mathf.Round(MoveScript.playedTime) - (minutes * 60);
		if (seconds < 10) {
			timeLabel.text = timeLabel.text + ":0" + seconds;
		} else {
			timeLabel.text = timeLabel.text + ":" + seconds;
		}
		
		// The score drops 465 points per rounded second: 125 s gives 99990 - 58125 = 41865. From
		// 213 s on, the result falls below 1000 (945) and is held at 1000.
		float score = 99990 - 3 * 155 * Mathf.Round(MoveScript.playedTime);
		if (score < 1000) {
			score = 1000;
		}
		
		UILabel scoreLabel = view.transform.FindChild("headerBand/scoreText").GetComponent<UILabel>();
		scoreLabel.text = "" + score;
		
		Tracker.Instance.TrackPush(5);
		
		// Only the listed level ids send an Adjust event; any other id sends none.
		switch (Level.currentLevel.Id)
		{
			case 1:
				Adjust.trackEvent("670vwv");
				break;
			
			
			case 3:
				Adjust.trackEvent("y4przo");
				break;
			
			
			case 5:
				Adjust.trackEvent("u5k0w5");
				break;
			
			
			case 7:
				Adjust.trackEvent("roem8p");
				break;
			
			
			case 9:
				Adjust.trackEvent("vgneyf");
				break;
				
			case 19:
				Adjust.trackEvent("y0nlpl");
				break;
				
			case 29:
				Adjust.trackEvent("djqwct");
				break;
				
			case 39:
				Adjust.trackEvent("djqwct");
				break;
		}
		
		
	}
	
	protected void OnContinueButtonClick (IEvent evt) {
		Tracker.Instance.TrackNavigation(2);
		dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Wheel");
	}
	
	protected void OnShareButtonClick (IEvent evt) {
		// The listener is added just before sharing and removed in onShare, so each share's reply
		// is handled once.
		dispatcher.AddListener(FacebookEvent.SHARED, onShare);
		
		string title = ServiceLocator.Instance.Localization.Get("Level {0} completed!").Replace("{0}", (Level.currentLevel.Id+1).ToString());
		string message = ServiceLocator.Instance.Localization.Get("{0} points. Join me and see if you can beat me!").Replace("{0}", Level.currentScore.Score.ToString());
		
		OGData data = new OGData(title, 
									message, 
									"//"+Config.Instance.AppCenterUrl+"/img/SP3_Reachanewlevel.png",
									"reach",
									"new_level", true);
		dispatcher.Dispatch(FacebookEvent.SHARE, data);
		Tracker.Instance.TrackVirality(1, 1);
	}
	
	protected void onShare (IEvent evt) {
		dispatcher.RemoveListener(FacebookEvent.SHARED, onShare);
		
		view.onShare();
	}
	
	
	public override void OnRemove()
	{
		dispatcher.RemoveListener(FacebookEvent.SHARED, onShare);
		view.dispatcher.RemoveListener(WinPopupView.PRESS_CONTINUE_BUTTON, OnContinueButtonClick);
		view.dispatcher.RemoveListener(WinPopupView.PRESS_SHARE_BUTTON, OnShareButtonClick);
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnContinueButtonClick);
		Time.timeScale = 1;
	}
}
