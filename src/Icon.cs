/*
 * Downloads an app icon and shows it on the Image of its own object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Icon : MonoBehaviour {

	public void LoadIconFromURL(string url) {
		StartCoroutine ("LoadIcon", url);
	}

	private IEnumerator LoadIcon(string url) {
		WWW www = new WWW (url);
		yield return www;

		if (string.IsNullOrEmpty (www.error)) {
			Texture2D texture = www.texture;
			GetComponent<Image> ().sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
		}
	}
}
