/*
 * Moves a camera to follow a target object inside a bounded area, and sizes every non-UI
 * orthographic camera to a reference view. Start derives the half-extents width and height from
 * the screen aspect and the chosen scale type. Update then uses them to shift the dead zone for
 * the anchor point and to keep the view inside the min/max bounds, so Update relies on Start
 * having run first.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	public enum CameraAnchorPointType {
		TOP,
		TOP_RIGHT,
		RIGHT,
		BOTTOM_RIGHT,
		BOTTOM,
		BOTTOM_LEFT,
		LEFT,
		TOP_LEFT,
		MIDDLE
	}
	
	public enum CameraScaleType {
		VERTICAL,
		HORIZONTAL,
		BOTH
	}
	
	public CameraAnchorPointType  anchorPoint = CameraAnchorPointType.MIDDLE;
	public CameraScaleType scaleType = CameraScaleType.HORIZONTAL;
	public float originalWidth = 7.5f;
	public float originalHeight = 5f;
	
	public float minPositionX = -7.5f;
	public float maxPositionX = 7.5f;
	public float minPositionY = -5f;
	public float maxPositionY = 5f;
	
	public float smooth = 1f;
	
	public GameObject followObject;
	/// <summary>
	/// Dead-zone edges are offsets from the camera position; the target can move between them
	/// without the camera following.
	/// </summary>
	public float deadZoneRight;
	public float deadZoneLeft;
	public float deadZoneTop;
	public float deadZoneBottom;
	
	/// <summary>
	/// Half of the visible width in world units, set in Start as height times the aspect.
	/// </summary>
	public float width { get; private set; }
	/// <summary>
	/// Half of the visible height, which Start writes to each camera's orthographicSize.
	/// </summary>
	public float height { get; private set; }

	protected void Awake() {
		// Unity ignores targetFrameRate while vSyncCount is nonzero, so vsync is turned off first.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}

	protected void Start () {
		float origAspect = originalWidth/originalHeight;
		float aspect = Camera.main.pixelWidth / Camera.main.pixelHeight;
		
		// BOTH keeps the original height on screens wider than the reference aspect and the
		// original width otherwise; with the 7.5 by 5 default (aspect 1.5), an aspect of 2 gives
		// height 5 and width 10.
		switch (scaleType) {
		case CameraScaleType.HORIZONTAL:
			height = originalHeight;
			width = height * aspect;
			break;
		case CameraScaleType.VERTICAL:
			height = originalWidth / aspect;
			width = originalWidth;
			break;
		case CameraScaleType.BOTH:
			if (aspect > origAspect) {
				height = originalHeight;
				width = height * aspect;
			} else {
				height = originalWidth / aspect;
				width = originalWidth;
			}
			break;
		}
		foreach (Camera camera in FindObjectsOfType<Camera>()) {
			// Cameras carrying a UICamera component keep their own size.
			if (camera.GetComponent<UICamera>() == null) {
				camera.orthographicSize = height;
			}
		}
		gameObject.AddComponent("MoveScript");
	}
	
	protected void Update () {
		if (!followObject) {
			return;
		}
		
		Vector3 position = transform.position;
		Vector3 targetPosition = followObject.transform.position;
		
		Rect deadZone = new Rect();
		// Anchors other than MIDDLE shift the zone by one half-extent per axis; for example, RIGHT
		// moves it right by width and BOTTOM moves it down by height.
		switch (anchorPoint) {
		case CameraAnchorPointType.MIDDLE:
			deadZone = new Rect(deadZoneLeft, deadZoneBottom, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.TOP:
			deadZone = new Rect(deadZoneLeft, deadZoneBottom + height, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.TOP_RIGHT:
			deadZone = new Rect(deadZoneLeft + width, deadZoneBottom + height, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.RIGHT:
			deadZone = new Rect(deadZoneLeft + width, deadZoneBottom, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.BOTTOM_RIGHT:
			deadZone = new Rect(deadZoneLeft + width, deadZoneBottom - height, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.BOTTOM:
			deadZone = new Rect(deadZoneLeft, deadZoneBottom - height, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.BOTTOM_LEFT:
			deadZone = new Rect(deadZoneLeft - width, deadZoneBottom - height, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.LEFT:
			deadZone = new Rect(deadZoneLeft - width, deadZoneBottom, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		case CameraAnchorPointType.TOP_LEFT:
			deadZone = new Rect(deadZoneLeft - width, deadZoneBottom + height, deadZoneRight - deadZoneLeft, deadZoneTop - deadZoneBottom);
			break;
		}

		// When the target passes an edge, the camera moves just enough to put the target on that
		// edge: with deadZoneRight 1, camera x 0 and target x 3, the camera's x becomes 2.
		if (targetPosition.x > position.x + deadZone.xMax) {
			position.x = targetPosition.x - deadZone.xMax;
		}
		
		if (targetPosition.y > position.y + deadZone.yMax) {
			position.y = targetPosition.y - deadZone.yMax;
		}
		
		// The min checks run after the max checks, so they win if both fire on the same axis.
		if (targetPosition.x < position.x + deadZone.xMin) {
			position.x = targetPosition.x - deadZone.xMin;
		}
		
		if (targetPosition.y < position.y + deadZone.yMin) {
			position.y = targetPosition.y - deadZone.yMin;
		}
		
		// Because width and height are half-extents, these checks keep the view's edges inside the
		// bounds: maxPositionX 7.5 and width 5 cap x at 2.5.
		if (position.x + width > maxPositionX) position.x = maxPositionX - width;
		if (position.x - width < minPositionX) position.x = minPositionX + width;
		if (position.y + height > maxPositionY) position.y = maxPositionY - height;
		if (position.y - height < minPositionY) position.y = minPositionY + height;
		
		Vector3 updatePosition = transform.position + (position - transform.position);
		transform.position = updatePosition;
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		// Draws the clamp bounds as a red rectangle in the scene view.
		Gizmos.DrawWireCube(new Vector3((maxPositionX + minPositionX)/2f, (maxPositionY + minPositionY)/2f, 0f), new Vector3(maxPositionX - minPositionX, maxPositionY - minPositionY, 0f));
	}
}
