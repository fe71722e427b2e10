/*
 * Sets the main camera's orthographic size at Start and every physics step, in the editor too, so
 * a maxWidth by maxHeight pixel area fits the screen.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ScaleCameraBiggerSize : MonoBehaviour {

	public int maxWidth = 2048;
	public int maxHeight = 1292;
	public float pixelsToUnits = 100f;

	void Start () {
		AdjustCamera ();
	}

	void FixedUpdate() {
		AdjustCamera ();
	}

	private void AdjustCamera() {

		float screenRatioWidth, screenRatioHeight;
		int orthoSizeInPixels;
		float orthoSize;

		screenRatioWidth  = (float)maxWidth / (float)Screen.width;
		screenRatioHeight = (float)maxHeight / (float)Screen.height;

		// Example: on a 2000x1000 screen the width ratio 1.024 is below the height ratio 1.292, so
		// height becomes round(2048/2000*1000) = 1024 px and the size 5.12.
		if (screenRatioHeight < screenRatioWidth)		
			orthoSize = maxHeight / pixelsToUnits / 2f;
		else {
			orthoSizeInPixels = Mathf.RoundToInt ((float)maxWidth / (float)Screen.width * (float)Screen.height);
			orthoSize = orthoSizeInPixels / pixelsToUnits / 2f;
		}

		if (Camera.main.orthographicSize != orthoSize) {
			Camera.main.orthographicSize = orthoSize;
		}		
	}	
}
