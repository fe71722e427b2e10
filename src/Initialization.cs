/*
 * Caps the frame rate at 60 and, only when the sound preference has never been stored, writes all
 * three toggle defaults as on.
 */
using UnityEngine;

public class Initialization : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;

		if (! PlayerPrefs.HasKey (ConstantsGE.PP_SOUNDS_ON)) {
			PlayerPrefs.SetInt (ConstantsGE.PP_SOUNDS_ON, 1);
			PlayerPrefs.SetInt (ConstantsGE.PP_KM_ON, 1);
			PlayerPrefs.SetInt(ConstantsGE.PP_INFOWHENFAIL_ON, 1);
			PlayerPrefs.Save();
		}
	}
}
