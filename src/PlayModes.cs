/*
 * Persists which of three question toggles are on through PlayerPrefs. Start restores them,
 * SavePlayModesSelection stores them, and PlayModeChanged keeps at least Q1 on. The disabled flag
 * turns all three into no-ops, and any toggle may be unassigned.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class PlayModes : MonoBehaviour {

	public Toggle showQ1;
	public Toggle showQ2;
	public Toggle showFlag;

	public bool disabled;

	void Start() {
		if (!disabled) {
			// Only the Q1 key is tested. If it exists but the Q2 or flag key does not, GetInt
			// returns 0 and that toggle is switched off.
			if (PlayerPrefs.HasKey(ConstantsGE.PP_Q1_SELECTED)) {
				if (showQ1 != null)
					showQ1.isOn = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_Q1_SELECTED));

				if (showQ2 != null)
					showQ2.isOn = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_Q2_SELECTED));
				
				if (showFlag != null)
					showFlag.isOn = ToBool(PlayerPrefs.GetInt(ConstantsGE.PP_FLAG_SELECTED));
			}
		}
	}

	public void SavePlayModesSelection() {
		if (!disabled) {
			if (showQ1 != null)
				PlayerPrefs.SetInt(ConstantsGE.PP_Q1_SELECTED, ToInt(showQ1.isOn));

			if (showQ2 != null)
				PlayerPrefs.SetInt(ConstantsGE.PP_Q2_SELECTED, ToInt(showQ2.isOn));

			if (showFlag != null)
				PlayerPrefs.SetInt(ConstantsGE.PP_FLAG_SELECTED, ToInt(showFlag.isOn));

			PlayerPrefs.Save ();
		}
	}

	public void PlayModeChanged() {
		if (!disabled) {
			if ((showQ1 == null || !showQ1.isOn) && (showQ2 == null || !showQ2.isOn) && (showFlag == null || !showFlag.isOn)) {
				if (showQ1 != null)
					showQ1.isOn = true;
			}
		}
	}

	private bool ToBool(int number) {
		return (number == 1);
	}

	private int ToInt(bool b) {
		return (b == true) ? 1 : 0;
	}
}
