/*
 * Turns a mouse drag into wind. The press point anchors an on-screen joystick, and while the
 * button is held, each physics step pushes every Ballon-tagged object found at Start and every
 * Movable inside the camera trigger. The push is the drag direction, capped at unit length, times
 * puissance. A pigeon and its support follow the drag, and the wind sound switches between a weak
 * and a strong loop by drag length. Input is ignored while garyTouched is set or the tutorial
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveScript : MonoBehaviour {

	private Vector2 origin;
	private bool pressed;
	public float puissance = 10;

	public GameObject[] movables { get ; private set; }

	/// <summary>
	/// Static and reset in Start; while true, FixedUpdate does nothing, freezing both input and
	/// playedTime.
	/// </summary>
	public static bool garyTouched = false;
	protected GameObject joystick;
	protected Transform joystickPoint;
	protected GameObject moveImpact;
	/// <summary>
	/// Seconds of play accumulated in FixedUpdate, where Time.deltaTime is the fixed step; reset in
	/// Start.
	/// </summary>
	public static float playedTime = 0; 
	protected List<GameObject> impactedMovables;
	protected GameObject pigeon;
	protected float pigeonPositionY;
	protected float pigeonMaxPositionX;
	protected Transform pigeonSupport;
	private CameraScript cameraScript;

	void Start()
	{
		garyTouched = false;
		movables = GameObject.FindGameObjectsWithTag ("Ballon");
		
		playedTime = 0;
		
		joystick = (GameObject) Instantiate(Resources.Load("joystick"));
		EnableEmptyGameObjectRenderer (joystick, false);
		joystickPoint = joystick.transform.Find ("rond");

		BoxCollider2D area = gameObject.AddComponent<BoxCollider2D> ();
		area.isTrigger = true;

		cameraScript = GetComponent<CameraScript> ();

		// The trigger covers twice the camera's original extents and is shifted down by how much
		// the current height exceeds the original height; Movable objects entering it get pushed.
		area.size = new Vector2 (cameraScript.originalWidth * 2, cameraScript.originalHeight * 2);
		area.center = new Vector2 (0, -(cameraScript.height - cameraScript.originalHeight));

		impactedMovables = new List<GameObject> ();
		pigeon = GameObject.FindWithTag ("Pigeon");
		pigeonSupport = pigeon.transform.Find("support");
		// The pigeon sits one unit above the bottom edge, and its horizontal swing reaches 1.1
		// times cameraScript.width.
		pigeonPositionY = -cameraScript.height + 1f;
		pigeonMaxPositionX = cameraScript.width * 1.1f;
		pigeon.transform.localPosition = new Vector3(0, pigeonPositionY, 10);
	}

	void FixedUpdate()
	{
		if (garyTouched) {
			return;
		}

		if (!FtuView.ftuRunning){
			//touches sur mac ou pc
			// A frame that runs no physics step would miss GetMouseButtonDown, so a press is new
			// when the last step saw none.
			if(Input.GetMouseButton(0) && !pressed)
			{
				MouseButtonDown(Input.mousePosition);
			}
			pressed = Input.GetMouseButton(0);
			if (Input.GetMouseButton (0)) {
				MouseButton (Input.mousePosition);
			} else {
				// Runs on every step without a press, not just on release, so the sounds are
				// stopped and the joystick hidden repeatedly.
				MouseButtonUp ();
			}
		}
		playedTime += Time.deltaTime;
	}

	/// <summary>
	/// Applies one drag step for the current pointer, then hides the joystick that call made
	/// visible.
	/// </summary>
	public void hideJoystickForFtu(){
		MouseButton (Input.mousePosition);
		EnableEmptyGameObjectRenderer (joystick, false);
	}

	public void MouseButtonUp()
	{
		
		AudioEngine.Instance.StopSound("Sounds/Fx/6 IG/2 wind strong");
		AudioEngine.Instance.StopSound("Sounds/Fx/6 IG/1 wind blow");

		EnableEmptyGameObjectRenderer (joystick, false);
		if (pigeonSupport != null) {
			pigeonSupport.GetComponent<PigeonScript> ().stop ();
		}
	}
	
	public void MouseButtonDown(Vector3 mousePosition)
	{
		// Maps pixels to -width..width and -height..height: with pixelWidth 1000, width 5 and x
		// 750, origin.x is 0.75 * 10 - 5 = 2.5.
		origin = new Vector2 (mousePosition.x / Camera.main.pixelWidth * cameraScript.width * 2 - cameraScript.width, mousePosition.y / Camera.main.pixelHeight * cameraScript.height * 2 - cameraScript.height);

		joystick.transform.position = origin;

		EnableEmptyGameObjectRenderer (joystick, true);
	}
	
	public void MouseButton(Vector3 mousePosition)
	{
		EnableEmptyGameObjectRenderer (joystick, true);

		Vector2 redCross =  new Vector2 (mousePosition.x / Camera.main.pixelWidth * cameraScript.width * 2 - cameraScript.width, mousePosition.y / Camera.main.pixelHeight * cameraScript.height * 2 - cameraScript.height);
				
		//Change position of font cross to finger
		redCross -= origin;

		// Drags longer than one unit are normalised so the force never exceeds puissance; for
		// example, (3, 4) becomes (0.6, 0.8). Shorter drags keep their length and play the weak
		// wind instead of the strong one.
		if (redCross.magnitude > 1) {
			if(! AudioEngine.Instance.ContainsSound("Sounds/Fx/6 IG/2 wind strong"))
			{
				AudioEngine.Instance.PlaySound("Sounds/Fx/6 IG/2 wind strong", true, 1, null);
				AudioEngine.Instance.StopSound("Sounds/Fx/6 IG/1 wind blow");
			}
			float factor = redCross.magnitude;
			redCross.x = redCross.x / factor;
			redCross.y = redCross.y / factor;
		}
		else {
			if(! AudioEngine.Instance.ContainsSound("Sounds/Fx/6 IG/1 wind blow"))
			{
				AudioEngine.Instance.PlaySound("Sounds/Fx/6 IG/1 wind blow", false, 1, null);
			}
			AudioEngine.Instance.StopSound("Sounds/Fx/6 IG/2 wind strong");
		}
		
		// The knob offset is the capped drag times 2.2, so the knob stays within 2.2 units of the
		// joystick centre.
		joystickPoint.localPosition = redCross * 2.2f;
		
		foreach(GameObject impactedObject in impactedMovables){
			// Destroyed objects compare false and are skipped rather than pushed.
			if(impactedObject){
				impactedObject.rigidbody2D.AddForce(redCross * puissance);
			}
		}
		
		foreach (GameObject movable in movables) {
			if(movable){
				movable.rigidbody2D.AddForce(redCross * puissance);
			}
		}

		// The pigeon moves and leans opposite the horizontal drag: drag (0.6, 0.8) puts it at -0.6
		// of pigeonMaxPositionX, rotated -27 degrees, with facing scale x 1. A zero x keeps the
		// previous facing.
		pigeon.transform.localPosition = new Vector3 (-redCross.x * pigeonMaxPositionX, pigeonPositionY, 10);
		pigeonSupport.rotation = Quaternion.AngleAxis (-redCross.x * 45, Vector3.forward);
		if (redCross.x != 0) {
			pigeonSupport.localScale = new Vector3 (redCross.x / Mathf.Abs(redCross.x), 1, 1);
		}
		pigeonSupport.GetComponent<PigeonScript> ().setForce (redCross);
	}

	private void EnableEmptyGameObjectRenderer(GameObject emptyGameObject, bool enable)
	{
		if (emptyGameObject == null)
						return;
		Renderer[] renderers = emptyGameObject.GetComponentsInChildren<Renderer> ();
		foreach (Renderer r in renderers) {
			if (r != null) {
				r.enabled = enable;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.GetComponent<Movable>()) {
			impactedMovables.Add (coll.gameObject);
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		// Removes any leaving object; List.Remove does nothing for objects that were never added.
		impactedMovables.Remove (coll.gameObject);
	}
}
