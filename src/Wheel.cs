/*
 * Reward wheel of ten pieces. Start builds and shuffles the pieces around the wheel and animates
 * the HUD. A downward drag of more than a fifth of the screen height spins it once with a random
 * impulse, and Update waits for it to start turning and then to stop before reading which piece
 * lies at the reference angle. That piece's name is dispatched as STOP_TO_TURN; SwitchToGain takes
 * such a name, swaps the wheel for the matching reward display and text, and shows the share and
 * continue buttons. launched, turning and stopped only ever go from false to true, so each wheel
 * spins and reports one result.
 */
using Branono;
using System.Collections.Generic;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class Wheel : EventView {

	public const string STOP_TO_TURN = "wheel.stopToTurn";
	public const string PRESS_CONTINUE_BUTTON = "wheel.pressContinueButton";
	public const string PRESS_SHARE_BUTTON = "wheel.pressShareButton";

	Vector2 startPoint;
	bool launched;
	bool stopped ;
	bool turning;

    public UIPanel HUD;
    public UILabel descriptionText;
	public UILabel shareText;

	TweenPosition pigeonTweenPosition;
	TweenPosition headerTweenPosition;
	Transform pigeonSprite;
	Transform headerSprite;
	DBSprite animation;

	public enum WheelType
	{
		COIN,
		LIFE,
		MANEUVRABILITY,
		POWER
	}

	void Start () {
        // UI panel
        GameObject ContinueBtn = HUD.transform.FindChild("continueButton").gameObject;
        UIEventListener.Get(ContinueBtn).onClick += ContinueButtonClick;

        GameObject ShareBtn = HUD.transform.FindChild("shareButton").gameObject;
        UIEventListener.Get(ShareBtn).onClick += ShareButtonClick;
		animation = transform.parent.Find("stars").GetComponent<DBSprite>();

		pigeonSprite = HUD.transform.Find("pigeon");
		headerSprite = HUD.transform.Find("header");
		pigeonTweenPosition = pigeonSprite.GetComponent<TweenPosition>();
		headerTweenPosition = headerSprite.GetComponent<TweenPosition>();
		
		
		List<Object> preListWheelPieces = new List<Object>();
		// Ten slots: six coin pieces (indices 0 to 5), then one big coin, one maneuvrability, one
		// power and one life piece.
		for(int i = 0;i < 10; i++)
		{
			Object piecePrefab;
			if(i < 6)
			{
				piecePrefab = Resources.Load("Prefabs/Views/wheel/wheel_coin");
			}
			else if(i == 6)
			{
				piecePrefab = Resources.Load("Prefabs/Views/wheel/wheel_big_coin");
			}
			else if(i == 7)
			{
				piecePrefab = Resources.Load("Prefabs/Views/wheel/wheel_maneuvrability");
			}
			else if(i == 8)
			{
				piecePrefab = Resources.Load("Prefabs/Views/wheel/wheel_power");
			}
			else 
			{
				piecePrefab = Resources.Load("Prefabs/Views/wheel/wheel_life");
			}
			preListWheelPieces.Add(piecePrefab);
		}
		
		// Sorting with a comparer that returns -1, 0 or 1 at random shuffles the order; it is run
		// twice.
		preListWheelPieces.Sort(AleaCompare);
		preListWheelPieces.Sort(AleaCompare);
		
		for(int i = 0;i < preListWheelPieces.Count; i++)
		{
			GameObject piece = (GameObject)Instantiate(preListWheelPieces[i],Vector3.zero,Quaternion.identity);
			piece.transform.parent = transform;
			piece.transform.localScale = new Vector3(-1,1,-1);
			// Each piece turns a further 36 degrees about z, so ten pieces fill 360 degrees and
			// child i covers the slot that Update maps to index i.
			piece.transform.Rotate(new Vector3(0,-90,i*36));
			piece.transform.localPosition = Vector3.zero;
			
			// Renaming the clone to its prefab name drops the (Clone) suffix, so the name matches
			// the SwitchToGain cases and the gainContent children.
			piece.name = preListWheelPieces[i].name;
			// Layer 5 is Unity's built-in UI layer.
			piece.layer = 5;

		}

		descriptionText.text = ServiceLocator.Instance.Localization.Get("Spin the wheel to win bonuses and gold coins!");
		shareText.text = ServiceLocator.Instance.Localization.Get("Share");

		Tracker.Instance.TrackPush(6);

		pigeonTweenPosition.enabled = true;
		headerTweenPosition.enabled = true;
		Invoke("hidePigeon", 2f);
	}
	
	private int AleaCompare(object a, object b)
	{
		return Random.Range(-1,2);
	}
	
	private void hidePigeon()
	{
		pigeonTweenPosition.PlayReverse();
	}

    public void ContinueButtonClick(GameObject go)
    {
        dispatcher.Dispatch(PRESS_CONTINUE_BUTTON);
    }

    public void ShareButtonClick(GameObject go)
    {
        dispatcher.Dispatch(PRESS_SHARE_BUTTON);
    }
	
	public void Launch()
	{
		if(launched)
		{
			return;
		}
		
		AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/9b wheels turning LOOP DEMO");
		// The impulse about x is between -2000 and -6000, so each spin has a random length.
		float axeForce = -2000 - UnityEngine.Random.value * 4000 ;
		rigidbody.AddTorque(axeForce,0,0,ForceMode.Impulse);
		launched = true;
	}

	public void SwitchToGain(string gain)
	{
		// Hides every piece by counting down from the last child before the wheel content is
		// swapped out.
		for(int i = transform.childCount - 1 ;i >= 0; i--)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}

		gameObject.GetComponent<Rigidbody>().Sleep();
		
		transform.parent.FindChild("wheelContent").gameObject.SetActive(false);

		transform.parent.FindChild("gainContent").gameObject.SetActive(true);
		transform.parent.FindChild("gainContent/" + gain).gameObject.SetActive(true);
		HUD.transform.FindChild("shareButton").gameObject.SetActive(true);
		HUD.transform.FindChild("continueButton").gameObject.SetActive(true);
		switch (gain) {
		case "wheel_coin":
			// Coin rewards put 20 or 80 into the localized text; the other gains use fixed
			// strings.
			descriptionText.text = ServiceLocator.Instance.Localization.Get("{0} GOLD COINS").Replace("{0}",20.ToString());
			break;
			
		case "wheel_big_coin":
			descriptionText.text = ServiceLocator.Instance.Localization.Get("{0} GOLD COINS").Replace("{0}",80.ToString());
			break;
		case "wheel_life":
			descriptionText.text = ServiceLocator.Instance.Localization.Get("Balloon upgraded:\n1 EXTRA LIFE");
			break;
		case "wheel_maneuvrability":
			descriptionText.text = ServiceLocator.Instance.Localization.Get("Balloon upgraded:\n1 HANDLING POINT");
			break;
		case "wheel_power":
			descriptionText.text = ServiceLocator.Instance.Localization.Get("Balloon upgraded:\n1 EXTRA SUPER-POWER");
			break;
			
		}
		animation.PlayAnimation("star1",true,-1);
		AudioEngine.Instance.PlaySound("Sounds/Fx/7 Menus/10 wheels reward");
		Tracker.Instance.TrackPush(7);
	}

	public void onShared()
	{
		GameObject ShareBtn = HUD.transform.FindChild("shareButton").gameObject;

		ShareBtn.transform.FindChild("checkSprite").gameObject.SetActive(true);
		shareText.text = string.Empty;
		// Disabling the collider stops further share clicks after sharing.
		ShareBtn.GetComponent<BoxCollider2D>().enabled = false;
	}

	public void Update () {
		if( Input.GetMouseButtonDown( 0 ) )
			startPoint = Input.mousePosition;
		
		if(Input.GetMouseButton(0))
		{
			// A drag launches only when it has moved down more than a fifth of the screen height
			// from the last press; Launch ignores repeats.
			if( startPoint.y - Input.mousePosition.y > Screen.height / 5 )
				Launch();
		}

		
		
		if(launched && !stopped)
		{
			if(!turning)
			{
				// Until the angular velocity first exceeds 0.1, the stop check below is skipped,
				// so a wheel still at rest right after launch isn't read as stopped.
				if(Mathf.Abs(rigidbody.angularVelocity.x) > 0.1f)
				{
					turning = true;
				}
				else
				{
					return;
				}
			}

			if(Mathf.Abs(rigidbody.angularVelocity.x) < 0.1f)
			{
				rigidbody.angularVelocity = Vector3.zero;
				// Turns the x rotation into 0 to 360 with a 90 degree offset, e.g. 0 gives 90,
				// which is index 2. Euler x stays within 90 degrees of 0: past that, y and z read 180
				// and the turn is 180 - x.
				Vector3 euler = transform.rotation.eulerAngles;
				float angle = (-(euler.y > 90 ? 180 - euler.x : euler.x) + 90)%360;
				if(angle < 0)
				{
					angle += 360;
				}
				Debug.Log("angle : " + angle);

				// Integer division maps 0 to 359 degrees onto indices 0 to 9; an angle of 250
				// gives index 6.
				int index = (int)angle/36;
				Debug.Log("index : " + index);

				Debug.Log ("Piece name : " + transform.GetChild(index).name);
				dispatcher.Dispatch(STOP_TO_TURN, transform.GetChild(index).name);
				stopped = true;

			}
		}
	}
}
