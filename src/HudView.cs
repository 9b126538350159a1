/*
 * In-level heads-up display: shows power and lives counts, a pause button and, for timed levels, a
 * countdown. The countdown advances only while the balloon object has a child named gag. As time
 * runs low, the timer turns orange then red and the music pitch rises. At zero, the balloon's
 * GameOver runs and GAME_OVER is dispatched one second later. Music pitch is reset to normal on
 * game over and on destroy.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class HudView : EventView
{
	public const string PRESS_PAUSE_BUTTON = "HudView.pressPauseButton";
	public const string GAME_OVER = "HudView.GAME_OVER";

	private UILabel _UITime;
	private BalloonScript _BalloonScript;
	private int _TimeToComplete;
	private int _TimeLeft;
	private float _TimePassed;

	protected override void Awake(){
		base.Awake();
		
		// config
		GameObject timer = transform.FindChild("timerSprite").gameObject;
		GameObject powerSprite = transform.FindChild("powerSprite").gameObject;
		GameObject livesSprite = transform.FindChild("livesSprite").gameObject;
		GameObject pause = transform.FindChild("PauseButton").gameObject;
		GameObject balloonObject = GameObject.Find(Balloon.CurrentBalloon.prefabName); 
		_UITime = timer.transform.FindChild ("UITime").GetComponent<UILabel> ();
		if(balloonObject != null){
			_BalloonScript = balloonObject.GetComponent<BalloonScript>();
		}
		// The extra second makes the display show the level's full time after truncation: with
		// TimeToComplete 30 the total is 31, and 31 - 0.02 already shows 30.
		_TimeToComplete = Level.currentLevel.TimeToComplete + 1; //Add 1
		_TimeLeft = 0;
		_TimePassed = 0;
		
		// hook up all button presses
		UIEventListener.Get (pause).onClick += PauseButtonClick;
		
		// A level time of 0 gives 1 here and hides the timer. Showing the timer shifts the lives
		// and power sprites 260 units along both anchors.
		if (_TimeToComplete > 1 && _BalloonScript != null) { //if time => 2 seconds display timer
			timer.SetActive (true);
			//fix to position
			livesSprite.GetComponent<UISprite> ().leftAnchor.absolute += 260;
			livesSprite.GetComponent<UISprite> ().rightAnchor.absolute += 260;
			powerSprite.GetComponent<UISprite> ().leftAnchor.absolute += 260;
			powerSprite.GetComponent<UISprite> ().rightAnchor.absolute += 260;
			_RefreshTime();
		} else { //else hide it
			timer.SetActive (false);
		}
	}
	
	void Update(){
		// Counting stops once the clamp below makes _TimePassed equal _TimeToComplete, so the
		// game-over branch fires only once.
		if (_TimeToComplete > 1 && _TimePassed < _TimeToComplete && _BalloonScript != null && _BalloonScript.transform.FindChild("gag") != null) {
			_TimePassed += Time.deltaTime;
			if(_TimePassed > _TimeToComplete){
				_TimePassed = _TimeToComplete;
			}
			_RefreshTime();
			if(_TimePassed == _TimeToComplete) { //GameOver
				_BalloonScript.GameOver();
				// Invoke looks the method up by name, so renaming _GameOver breaks the delayed
				// dispatch.
				Invoke("_GameOver", 1f);
			}
		}
	}

	/// <summary>
	/// Music pitch goes back to normal when the level is left, since the countdown may have raised it.
	/// </summary>
	protected override void OnDestroy(){
		base.OnDestroy();
		if (AudioEngine.Instance.music != null)
			AudioEngine.Instance.music.pitch = 1f;
	}

	public void PauseButtonClick(GameObject go){
		dispatcher.Dispatch(PRESS_PAUSE_BUTTON);
	}

	/// <summary>
	/// Turns every 2D box collider under the HUD on or off, skipping those inside a popup so an
	/// open popup stays clickable while the HUD is blocked.
	/// </summary>
	public void activeTouch (bool enable)
	{
		foreach(BoxCollider2D collider in this.GetComponentsInChildren<BoxCollider2D>()){
			if(!collider.GetComponentInParent<BasePopupView> ()){
				collider.enabled = enable;
			}
		}
	}

	public void update(Balloon balloon){
		UILabel powerUILabel = transform.FindChild("powerSprite/powerCount").GetComponent<UILabel>();
		powerUILabel.text = balloon.Power + "";

		UILabel livesUILabel = transform.FindChild("livesSprite/livesCount").GetComponent<UILabel>();
		livesUILabel.text = balloon.Lives + "";
	}

	private void _GameOver(){
		if (AudioEngine.Instance.music != null)
			AudioEngine.Instance.music.pitch = 1f;
		
		dispatcher.Dispatch (GAME_OVER);
	}

	private void _RefreshTime(){
		// Skips work unless the whole-second value changed; because _TimeLeft starts at 0, the
		// first call always draws.
		if (_UITime == null || _TimeLeft == (int)(_TimeToComplete - _TimePassed)) { //Refreh UI only if needed
			return;
		} else
			_TimeLeft = (int)(_TimeToComplete - _TimePassed);

		// Above 20 s the timer uses the default colour and normal pitch. From 11 to 20 s it is
		// orange with pitch 1.25. At 10 s or less it is red with pitch 1.5.
		if (_TimeLeft > 20) {
			_UITime.color = ColorUtils.Create ();
			if (AudioEngine.Instance.music != null)
				AudioEngine.Instance.music.pitch = 1f;
		} else if (_TimeLeft > 10) {
			_UITime.color = ColorUtils.Create (220, 134, 23);
			if (AudioEngine.Instance.music != null)
				AudioEngine.Instance.music.pitch = 1.25f;
		} else {
			_UITime.color = ColorUtils.Create (205, 45, 23);
			if (AudioEngine.Instance.music != null)
				AudioEngine.Instance.music.pitch = 1.5f;
		}

		_UITime.text = TimeUtils.GetStringFromSecond(_TimeLeft);
	}
}
