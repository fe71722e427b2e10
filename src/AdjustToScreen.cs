/*
 * Keeps this RectTransform sized to the area the main orthographic camera sees.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustToScreen : MonoBehaviour {
    RectTransform rect;

	// Use this for initialization
	void Start () {
        rect = GetComponent<RectTransform>();
    }
	
	void FixedUpdate () {
        // For example, a size of 5 on 1920x1080 gives 5 * 1.778 * 2 ≈ 17.8 wide and 10 high.
        float width = Camera.main.orthographicSize * ((float)Screen.width / (float)Screen.height) * 2f;
        float height = Camera.main.orthographicSize * 2f;
        rect.sizeDelta = new Vector2(width, height);
    }
}
