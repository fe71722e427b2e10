/*
 * Shows or hides its GameObject at Start by the flag for the running platform. Every platform
 * other than iOS, Android and macOS, including the editor, uses windows.
 */
using UnityEngine;
public class ShowInPlatform : MonoBehaviour {

	public bool iOS, android, OSX, windows;

	void Start() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			this.gameObject.SetActive(iOS);
		} else if (Application.platform == RuntimePlatform.Android) {
			this.gameObject.SetActive(android);
		} else if (Application.platform == RuntimePlatform.OSXPlayer) {
			this.gameObject.SetActive(OSX);
		} else {
			this.gameObject.SetActive(windows);
		}
	}
}
