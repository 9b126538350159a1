/*
 * Runs application startup as a chain of asynchronous steps, each started by the previous step's
 * completion event: Facebook init, then cloud initialize and pull, then three AppCenter data
 * requests. Each of the first two handlers removes its own listener before moving on. Once all
 * three data replies arrive, the localization file for the current language is loaded, the loading
 * screen is hidden and STARTUP_FINISH is dispatched.
 */
using Branono;

using UnityEngine;
using strange.extensions.command.impl;

public class StartUpCommand : EventCommand
{
	/// <summary>
	/// Counts AppCenter data replies across the three finish listeners.
	/// </summary>
	private int count;
	
	public StartUpCommand() {}
	
	public override void Execute()
	{
		Debug.Log("StartUpCommand :: Execute");
		
		AppCenterService.privateKey = "YOUR_APP_CENTER_PRIVATE_KEY";
		Pub.Instance.Init();
		// The kept sound switches reach the audio engine before any music plays.
		Params soundParams = Params.instance;
		
		Debug.Log("StartUpCommand :: Execute -> Language :: " + ServiceLocator.Instance.DeviceInfos.Locale);
		
		dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, true);
		dispatcher.Dispatch(InAppPurchaseEvent.INITIALIZE);
		
		//We need to be initialized before the first Cloud Save
		dispatcher.AddListener(FacebookEvent.INITIALIZED, _onFacebookInitDone);
		dispatcher.Dispatch(FacebookEvent.INIT);
	}
	
	private void _onFacebookInitDone() {
		Debug.Log("StartUpCommand :: _onFacebookInitDone -> Language = " + ServiceLocator.Instance.DeviceInfos.Locale);
		
		dispatcher.RemoveListener(FacebookEvent.INITIALIZED, _onFacebookInitDone);
		dispatcher.AddListener(CloudEvent.DID_PULL, _onDidPullDone);
		
		dispatcher.Dispatch(CloudEvent.INITIALIZE);
		dispatcher.Dispatch(CloudEvent.PULL);
	}
	
	private void _onDidPullDone() {
		Debug.Log("StartUpCommand :: _onDidPullDone -> Language = " + ServiceLocator.Instance.DeviceInfos.Locale);
		
		dispatcher.RemoveListener(CloudEvent.DID_PULL, _onDidPullDone);
		
		ServiceLocator.Instance.MoPub.LoadIntetstitial();
		dispatcher.Dispatch(NotificationEvent.CREATE_WELCOME_PROCESS);
		
		// Listeners are added before the requests are dispatched, so a reply raised synchronously
		// is not missed.
		dispatcher.AddListener(AppCenterEvent.GET_PUB_DATA_FINISH, _onDataRecovery);
		dispatcher.AddListener(AppCenterEvent.GET_LEVEL_DATA_FINISH, _onDataRecovery);
		dispatcher.AddListener(AppCenterEvent.GET_BALLOON_DATA_FINISH, _onDataRecovery);
		
		// Retreive datas
		dispatcher.Dispatch(AppCenterEvent.GET_PUB_DATA);
		dispatcher.Dispatch(AppCenterEvent.GET_LEVEL_DATA);
		dispatcher.Dispatch(AppCenterEvent.GET_BALLOON_DATA);
		
		dispatcher.Dispatch(FacebookEvent.CHECK_FIRST_CONNECTION);
		
	}
	
	private void _onDataRecovery() {
		count++;
		
		// The three finish events share one handler, so a count of 3 means all replies came in, in
		// any order; a repeated reply also counts.
		if(count >= 3) {
			Debug.Log("StartUpCommand :: _onDataRecovery -> Language = " + ServiceLocator.Instance.DeviceInfos.Locale);
			
			ServiceLocator.Instance.Localization.Load("Localizations/"+ ServiceLocator.Instance.Localization.LanguageFilename +".mo");
			
			dispatcher.Dispatch(ApplicationEvent.SHOW_LOADING, false);
			dispatcher.Dispatch(ApplicationEvent.STARTUP_FINISH);
		}
	}
}
