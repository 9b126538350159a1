/*
 * Connects the home screen view to the app-wide event bus: presses on the view become
 * scene-change, login and popup requests, and bus events for startup finish and login go back to
 * the view. Listeners are added in OnRegister and removed one for one in OnRemove. OnRemove calls
 * the base last, so the scene hook in MediatorScene runs after this mediator's own cleanup.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.src.Quasario.Services;
using Branono;
using strange.extensions.dispatcher.eventdispatcher.api;

public class HomeMediator : MediatorScene
{
	[Inject]
	public HomeView view {get;set;}

	public HomeMediator ()
	{
	}
	
	public override void OnRegister ()
	{
		Debug.Log("HomeMediator :: OnRegister");
		
		base.OnRegister();
		view.dispatcher.AddListener(HomeView.PRESS_START_BUTTON, OnStartButtonClick);
		view.dispatcher.AddListener(HomeView.PRESS_FACEBOOK_BUTTON, OnFacebookButtonClick);
		view.dispatcher.AddListener(HomeView.PRESS_INFO_BUTTON, OnFacebookInfoButtonClick);

		
		// These two listen on the shared dispatcher rather than the view's own, so they hear
		// events raised anywhere in the app.
		dispatcher.AddListener(ApplicationEvent.STARTUP_FINISH, OnStartUpFinish);
		dispatcher.AddListener(FacebookEvent.LOGGED, OnConnected);
	}
	
	public override void OnRemove() {
		Debug.Log("HomeMediator :: OnRemove");
		view.dispatcher.RemoveListener(HomeView.PRESS_START_BUTTON, OnStartButtonClick);
		view.dispatcher.RemoveListener(HomeView.PRESS_FACEBOOK_BUTTON, OnFacebookButtonClick);
		view.dispatcher.RemoveListener(HomeView.PRESS_INFO_BUTTON, OnFacebookInfoButtonClick);
		
		
		dispatcher.RemoveListener(ApplicationEvent.STARTUP_FINISH, OnStartUpFinish);
		dispatcher.RemoveListener(FacebookEvent.LOGGED, OnConnected);
		base.OnRemove();
	}
	
	protected void OnStartUpFinish (IEvent evt) {
		view.OnStartUpFinish();
	}
	
	protected void OnStartButtonClick (IEvent evt) {
		Tracker.Instance.TrackNavigation(0);
		// The scene name is passed as event data to whatever handles WANT_TO_CHANGE_SCENE.
		dispatcher.Dispatch(NavigationEvent.WANT_TO_CHANGE_SCENE, "Map");
	}
	
	protected void OnFacebookButtonClick (IEvent evt) {
		dispatcher.Dispatch(FacebookEvent.LOGIN);
	}
	
	protected void OnConnected (IEvent evt) {
		view.Connected();
	}
	
	protected void OnFacebookInfoButtonClick (IEvent evt) {
		dispatcher.Dispatch(PopupsEvent.WANT_TO_OPEN_POPUP, "FBInfosPopup");
	}
}
