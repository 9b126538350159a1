/*
 * Shows a full-screen interstitial when the player qualifies, or starts loading one. Eligibility
 * comes from the user's purchase total and the next level Id compared with Pub settings. After
 * dismissal the command resets the game counter, drops itself as MoPub delegate and loads the next
 * interstitial.
 */
using Branono;
using Branono.Services;

using UnityEngine;
using strange.extensions.command.impl;


public class ShowInterstitialCommand : EventCommand, IMoPubDelegate
{
	public ShowInterstitialCommand() {}
	
	//Injection
	[Inject]
	public ICloudUserData user { get; set; }
	
	public override void Execute()
	{
		if(!_CanShowInterstitial()) {
			Debug.Log("ShowInterstitialCommand :: Execute -> Stop can't show");
			return;
		}

		if(ServiceLocator.Instance.DeviceInfos.DeviceConnectionType == DeviceConnectionType.NO) {
			Debug.Log("ShowInterstitialCommand :: Execute -> No Connection");
		}else{
			Debug.Log("ShowInterstitialCommand :: Execute");
		}
		
		ServiceLocator.Instance.MoPub.MoPubDelegate = this;
		
		// A ready ad is shown and neverShowInter cleared; if none is loading, loading starts;
		// otherwise only a warning is logged.
		if(ServiceLocator.Instance.MoPub.InterstitialReady) {
			Pub.Instance.neverShowInter = false;
			ServiceLocator.Instance.MoPub.ShowInterstitial();
		}else if(!ServiceLocator.Instance.MoPub.InterstitialLoad) {
			ServiceLocator.Instance.MoPub.LoadIntetstitial();
		}else {
			Debug.LogWarning("ShowInterstitialCommand :: Interstitial is not ready");
		}
	}
	
	public void OnInterstitialLoadedEvent()
	{}
	
	public void OnInterstitialFailedEvent()
	{}
	
	public void OnInterstitialDismissedEvent()
	{
		Pub.Instance.gameCount = 0;
		ServiceLocator.Instance.MoPub.MoPubDelegate	= null;
		
		ServiceLocator.Instance.MoPub.LoadIntetstitial();
	}
	
	public void OnAdLoadedEvent()
	{}
	
	public void OnAdFailedEvent()
	{}
	
	private bool _CanShowInterstitial() 
	{
		// Paying users (TotalIAP above 0) never qualify. The NPU branch is checked first, so its
		// repeat count applies when both level thresholds pass; e.g. with
		// NPU_repeatInterAfterNgames 3, gameCount 3 qualifies and 2 does not unless neverShowInter
		// is set.
		if(_IsPU()) {
			return false;
			
		}else if(_IsNPU()) {
			
			if(Pub.Instance.neverShowInter || Pub.Instance.gameCount >= Pub.Instance.NPU_repeatInterAfterNgames){
				return true;
			}
			
		}else if(_IsClient()) {
			
			if(Pub.Instance.neverShowInter || Pub.Instance.gameCount >= Pub.Instance.repeatInterAfterNgames){
				return true;
			}
		}
		
		return false;
	}
	
	public bool _IsPU()
	{	
		return (user as UserDataModel).MyUser.TotalIAP > 0;
	}
	
	public bool _IsNPU()
	{
		int nextLevelID = Level.getNextLevel().Id;
		
		if(nextLevelID > 0 && nextLevelID >= Pub.Instance.NPU_startAtNLevel) {
			return true;
		}
		
		return false;
	}
	
	public bool _IsClient()
	{
		int nextLevelID = Level.getNextLevel().Id;
		
		if(nextLevelID > 0 && nextLevelID >= Pub.Instance.startInterAtNlevel) {
			return true;
		}
		
		return false;
	}
}
