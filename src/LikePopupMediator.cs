/*
 * Mediates the like prompt, where each button records a like status through UPDATE_LIKE_STATUS and
 * then closes popups. Closing stores later, and the check button stores never and hides its check
 * mark. The like button opens a fan page chosen by the localization language file before storing
 * like.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Branono;
using Branono.Services;

public class LikePopupMediator : EventMediator {

	[Inject]
	public LikePopupView view { get; set; }

	[Inject]
	public ICloudUserData user { get; set; }
	
	public override void OnRegister(){
		view.dispatcher.AddListener(LikePopupView.PRESS_CHECK_BUTTON, OnCheckButtonClick);
		view.dispatcher.AddListener(LikePopupView.PRESS_LIKE_BUTTON, OnLikeButtonClick);
		view.dispatcher.AddListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
	}

	protected void OnCloseButtonClick(IEvent evt){
		dispatcher.Dispatch(UserEvent.UPDATE_LIKE_STATUS, "later");
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	protected void OnCheckButtonClick(IEvent evt){
		dispatcher.Dispatch(UserEvent.UPDATE_LIKE_STATUS, "never");
		view.transform.FindChild("checkButton/check").gameObject.SetActive(false);
		
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	protected void OnLikeButtonClick(IEvent evt){
		// French and Spanish language files get their own page; any other value, null included,
		// falls back to the default page.
		if (ServiceLocator.Instance.Localization.LanguageFilename == "fr_FR"){
			Application.OpenURL("http://fanpage-fr.example/");
		}
		else if (ServiceLocator.Instance.Localization.LanguageFilename == "es_ES"){
			Application.OpenURL("http://fanpage-es.example/");
		}
		else{
			Application.OpenURL("http://fanpage.example/");
		}
		dispatcher.Dispatch(UserEvent.UPDATE_LIKE_STATUS, "like");
		dispatcher.Dispatch(PopupsEvent.WANT_TO_CLOSE_POPUPS);
	}
	
	public override void OnRemove(){
		view.dispatcher.RemoveListener(LikePopupView.PRESS_CHECK_BUTTON, OnCheckButtonClick);
		view.dispatcher.RemoveListener(LikePopupView.PRESS_LIKE_BUTTON, OnLikeButtonClick);
		view.dispatcher.RemoveListener(BasePopupView.PRESS_CLOSE_BUTTON, OnCloseButtonClick);
		// Restores normal game speed after the popup is removed.
		Time.timeScale = 1;		
	}
}
