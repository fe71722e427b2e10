/*
 * Adds two-finger pinch zoom and panning to the map it is attached to, on touch devices. Start
 * measures the screen and the map sprite in world units. Each frame, ManageTouches turns off the
 * ScrollRect's own scrolling while two fingers are down and scales the map between minZoom and
 * maxZoom. It shifts the map so the pinch point stays under the fingers and clamps the position so
 * the map covers the screen. RemoveZoom animates back to scale 1 at the origin and blocks touch
 * handling while it runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PinchController : MonoBehaviour {

	//public variables
	public float minZoom = 1f;
	public float maxZoom = 7f;

	private ScrollRect scrollRect;

	private float pixel2Unit;
	private float screenWidthUnits;
	private float screenHeightUnits;

	private float spriteWidthUnits;
	private float spriteHeightUnits;

	private Vector2 baseSize;

	//Touch variables
	private int touchCountPrev;
	private Vector2 prevPositionTouch;
	private float prevDistanceTouches;
	/// <summary>
	/// Offset from the last pinch step; the next ApplyPAN adds it once and then clears it.
	/// </summary>
	private Vector2 deltaPositionPinch;
	private Vector3 objectPrevPosition;
	private float targetZoom;
	private bool zoomingOutAuto;

	// Use this for initialization
	void Start () {
		scrollRect = GameObject.FindGameObjectWithTag ("ScrollView").GetComponent<ScrollRect> ();

		// World units per screen pixel. For example, orthographic size 5 on a 1000-pixel-high
		// screen gives 0.01, so a 1600-pixel width is 16 units.
		pixel2Unit = Camera.main.GetComponent<Camera> ().orthographicSize * 2f / Screen.height;
		screenWidthUnits = Screen.width * pixel2Unit;
		screenHeightUnits = Screen.height * pixel2Unit;

		spriteWidthUnits = GameObject.FindGameObjectWithTag ("Map").GetComponent<Renderer> ().bounds.size.x;
		spriteHeightUnits = GameObject.FindGameObjectWithTag ("Map").GetComponent<Renderer> ().bounds.size.y;

		baseSize = new Vector2 (spriteWidthUnits, spriteHeightUnits);

		targetZoom = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchSupported & ! zoomingOutAuto) {
			ManageTouches ();
		}
	}

	#region Private
	private void ManageTouches ()
	{
		// Two or more fingers hand control from the ScrollRect to this script; lifting every
		// finger hands it back.
		if (Input.touchCount >= 2) {
			scrollRect.horizontal = false;
			scrollRect.vertical = false;
		}
		if (Input.touchCount == 0) {
			scrollRect.horizontal = true;
			scrollRect.vertical = true;
		}

		//PINCH to ZOOM
		if (Input.touchCount == 2) {

			if (touchCountPrev == 2) {
				ApplyPINCH ();
				ApplyPAN ();
			} else {
				// On the first two-finger frame only the baseline is recorded, so the first pinch
				// step does not jump.
				prevPositionTouch = CurrentPosition ();
				objectPrevPosition = transform.position;
				prevDistanceTouches = CurrentDistance ();
			}

			scrollRect.StopMovement ();
		}

		//PAN (scrolling) to MOVE 
		if (Input.touchCount == 1 && ! scrollRect.horizontal) {
			if (touchCountPrev == 2) {
				// Rebasing when going from two fingers to one stops the map jumping from the
				// midpoint to the single finger.
				prevPositionTouch = CurrentPosition ();
				objectPrevPosition = transform.position;
			} else {
				ApplyPAN ();
			}
		}

		touchCountPrev = Input.touchCount;
	}

	private void ApplyPAN(){
		Vector2 currentPositionTouch = CurrentPosition ();

		Vector2 deltaPositionTouch = currentPositionTouch - prevPositionTouch;

		//Aca tenemos el maximo delta que podemos mover el sprite en cada sentido
		float deltaX = (spriteWidthUnits * transform.localScale.x - screenWidthUnits) / 2;
		float deltaY = (spriteHeightUnits * transform.localScale.x - screenHeightUnits) / 2;

		float calculatedX = objectPrevPosition.x + deltaPositionPinch.x + deltaPositionTouch.x;
		float calculatedY = objectPrevPosition.y + deltaPositionPinch.y + deltaPositionTouch.y;

		float posX = Mathf.Clamp (calculatedX, -deltaX, deltaX);
		float posY = Mathf.Clamp (calculatedY, -deltaY, deltaY);

		transform.position = new Vector3(posX, posY, transform.position.z);

		prevPositionTouch = currentPositionTouch;
		objectPrevPosition = transform.position;

		deltaPositionPinch = Vector2.zero;
	}

	private void ApplyPINCH(){
		float currentDistanceTouches = CurrentDistance ();

		// The new scale is the old scale times the change in finger spread. For example, scale 2
		// with the spread going from 200 to 300 pixels gives 3, which is then clamped to
		// minZoom..maxZoom.
		targetZoom = Mathf.Clamp (transform.localScale.x * currentDistanceTouches / prevDistanceTouches, minZoom, maxZoom);
		// This must run before the scale is applied, because it compares the current size with
		// targetZoom.
		UpdateDeltaPositionPinch ();

		transform.localScale = new Vector3 (targetZoom, targetZoom, transform.localScale.z);

		prevDistanceTouches = currentDistanceTouches;
	}

	private Vector2 CurrentPosition ()
	{
		if (Input.touchCount == 1) {
			return Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
		} else {
			return Camera.main.ScreenToWorldPoint ((Input.GetTouch (0).position + Input.GetTouch (1).position) / 2);
		}
	}

	private float CurrentDistance(){
		Touch touchZero = Input.GetTouch (0);
		return (touchZero.position - Input.GetTouch (1).position).magnitude;
	}

	private void UpdateDeltaPositionPinch ()
	{
		Vector2 currentSpriteDimensions = new Vector2 (spriteWidthUnits * transform.localScale.x, spriteHeightUnits * transform.localScale.y);
		Vector2 targetSpriteDimensions = new Vector2 (spriteWidthUnits * targetZoom, spriteHeightUnits * targetZoom);
		Vector2 diffSpriteDimensions = targetSpriteDimensions - currentSpriteDimensions;
		Vector2 maxFingerMovement = diffSpriteDimensions / 2;

		// The pinch midpoint in map-local coordinates, taken before the new scale is applied.
		Vector2 positionTouchPinchBeforeZoom = transform.InverseTransformPoint (CurrentPosition ());

		Vector2 normalizedPosition = new Vector2 (positionTouchPinchBeforeZoom.x / (baseSize.x / 2) * -1, 
			positionTouchPinchBeforeZoom.y / (baseSize.y / 2) * -1);

		// The offset is negated and scaled by half the growth so the point under the fingers stays
		// put. For example, with width 20, zoom going from 1 to 2 and the point at local x 5, the
		// normalized value is -0.5, times 10 gives a shift of -5.
		deltaPositionPinch = new Vector2 (normalizedPosition.x * maxFingerMovement.x, 
			normalizedPosition.y * maxFingerMovement.y);
	}

	#region Public...
	public void RemoveZoom(){
		// zoomingOutAuto stops Update from handling touches until the move tween completes.
		zoomingOutAuto = true;
		transform.DOScale (1f, 1f);
		transform.DOMove (Vector3.zero, 1f).OnComplete(RemoveZoomFinished);
	}

	private void RemoveZoomFinished(){
		zoomingOutAuto = false;
	}
	#endregion

	#endregion
}
