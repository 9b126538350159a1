/*
 * Drives the player's balloon. Awake looks up its Balloon record by type and sets both body
 * masses. Update blinks the sprite while invincible, dispatches DIE once the explosion animation
 * ends, turns a double tap into a power activation, and slows the fall when the button is not
 * held. Explode and GameOver set flags that Update reads. Restore clears those flags and opens a
 * two-second invincible window, which endInvincibility closes through Invoke.
 */
using UnityEngine;
using strange.extensions.dispatcher.api;
using Branono;
using strange.extensions.mediation.impl;

/// <summary>
/// Balloon script.
/// </summary>
public class BalloonScript : EventView
{
	public const string DIE ="BalloonScript.die";
	public const string USE_POWER ="BalloonScript.usePower";

	public BalloonType type;
	[HideInInspector]
	public float blinkTime = 0.05f;
	private PowerScript power;
	private bool died;
	private bool gameOver;
	private bool invincible;
	protected float lastTapTime;
	private float elapseBlinkTime;
	protected Balloon balloon;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		this.balloon = Balloon.Balloons[this.type];
		this.power = GetComponent<PowerScript>();
		gameObject.name = Balloon.CurrentBalloon.prefabName;
		// The "ballon" body gets half the mass of the "gag" body, both from the same maniability
		// entry; for example, an entry of 2 gives masses 1 and 2.
		transform.Find("ballon").gameObject.rigidbody2D.mass = BalloonConfig.Instance.maniabilities[this.balloon.Maniability]*0.5f;
		transform.Find("gag").gameObject.rigidbody2D.mass = BalloonConfig.Instance.maniabilities[this.balloon.Maniability];
	}

	/// <summary>
	/// Ends the current game.
	/// </summary>
	public void GameOver()
	{
		this.gameOver = true;
		// Setting gameOver before exploding means Update never dispatches DIE for this explosion.
		this.Explode();
	}

	/// <summary>
	/// Explodes the balloon.
	/// </summary>
	public void Explode()
	{
		// Calls after the first do nothing until Restore clears died.
		if (died) return;
		transform.Find("ballon").GetComponent<DBSprite>().PlayAnimation("balloons_exploded", false);
		died = true;
		transform.Find("gag").GetComponent<HingeJoint2D>().enabled = false;

		AudioEngine.Instance.PlaySound("Sounds/Fx/1 IG-FX_Impact/3 explosion",false,1);
	}

	/// <summary>
	/// Restore this instance.
	/// </summary>
	public void Restore()
	{
		died = false;
		gameOver = false;
		transform.Find("gag").GetComponent<HingeJoint2D>().enabled = true;
		PowerScript powerScript = GetComponent<PowerScript>();
		transform.Find("ballon").GetComponent<DBSprite>().PlayAnimation(powerScript.state_off, false);
		invincible = true;
		elapseBlinkTime = Time.fixedTime;
		// endInvincibility is called by name here, so renaming it would silently stop the
		// invincible window from ending.
		Invoke("endInvincibility", 2.0f);
	}

	public void endInvincibility()
	{
		invincible = false;
		transform.Find("ballon").GetComponent<DBSprite>().displayObject.GetComponent<MeshRenderer>().enabled = true;
	}

	/// <summary>
	/// Determines whether this instance is vulnerable.
	/// </summary>
	/// <returns><c>true</c> if this instance is vulnerable; otherwise, <c>false</c>.</returns>
	public bool isVulnerable()
	{
		if (GetComponent<ShieldPowerScript>() && GetComponent<ShieldPowerScript>().isActive())
			return false;
		if (GetComponent<GhostPowerScript>() && GetComponent<GhostPowerScript>().isActive())
			return false;
		if (invincible)
			return false;
		return true;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// While invincible, the renderer flips whenever more than blinkTime of fixed time has
		// passed; endInvincibility forces it back on.
		if (invincible && Time.fixedTime - elapseBlinkTime > blinkTime)
		{
			transform.Find("ballon").GetComponent<DBSprite>().displayObject.GetComponent<MeshRenderer>().enabled = !transform.Find("ballon").GetComponent<DBSprite>().displayObject.GetComponent<MeshRenderer>().enabled;
			elapseBlinkTime = Time.fixedTime;
		}
		// DIE is sent once: the explosion animation must have finished, and gameOver is set at
		// once so later frames skip this branch.
		if (died && !gameOver && !transform.Find("ballon").GetComponent<DBSprite>().IsPlaying)
		{
			gameOver = true;
			dispatcher.Dispatch(DIE);
		}
		else if(Input.GetMouseButtonDown(0))
		{
			// Two presses less than 0.2 s apart in unscaled time count as a double tap, whatever
			// timeScale is; lastTapTime is updated on every press.
			if (Time.unscaledTime - lastTapTime < 0.2f)
			{
				if (power.PowerRemainingTime == 0 && Balloon.PlayingBalloon.Power > 0)
				{
					power.StartPowerUp();
					dispatcher.Dispatch(USE_POWER);
				}
			}
			lastTapTime = Time.unscaledTime;
		}
		else if(!Input.GetMouseButton(0))
		{
			// When not pressed, a small downward push is added, and a fall speed between -0.2 and
			// -0.1 is held at -0.1; for example, -0.15 becomes -0.1, while -0.3 is left alone.
			transform.Find("ballon").gameObject.rigidbody2D.AddForce( new Vector2 (0, -0.05f));
			if (transform.Find("ballon").gameObject.rigidbody2D.velocity.y < - 0.1f)
			{
				if (transform.Find("ballon").gameObject.rigidbody2D.velocity.y > -0.2f)
				{
					transform.Find("ballon").gameObject.rigidbody2D.velocity = new Vector2( transform.Find("ballon").gameObject.rigidbody2D.velocity.x , -0.1f);
				}
			}
		}
	}
}
