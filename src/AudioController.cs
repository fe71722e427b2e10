/*
 * Plays interface sound effects through the AudioSource on the same object, chosen by a
 * GAME_SOUNDS value. Nothing plays unless the setting stored under ConstantsGE.PP_SOUNDS_ON is
 * exactly 1, which Configuration writes when its sound toggle is on. The parameterless methods let
 * UI events trigger specific sounds without passing the enum.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public AudioClip soundButtonClick;
	public AudioClip soundButtonClick2;

	public AudioClip soundFound; 
	public AudioClip soundNotFound;
	public AudioClip soundWrong;

	public AudioClip soundWindowShow;
	public AudioClip soundWindowHide;

	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		// PlaySound uses this source, so it needs Start to have run first.
		audioSource = GetComponent<AudioSource> ();
	}

	public void PlaySound(GAME_SOUNDS sound) {
        // GetInt returns 0 for a missing key, so every call stays silent until Configuration has
        // saved its settings at least once.
        if (PlayerPrefs.GetInt(ConstantsGE.PP_SOUNDS_ON) == 1)
        {
            // Values not matched by any branch below play nothing.
            if (sound == GAME_SOUNDS.BUTTON_CLICK)//button click sound
            {
                audioSource.PlayOneShot(soundButtonClick);
            }
            else if (sound == GAME_SOUNDS.BUTTON_CLICK2)//button click sound
            {
                audioSource.PlayOneShot(soundButtonClick2);
            }
            else if (sound == GAME_SOUNDS.FOUND)//found sound
            {
                audioSource.PlayOneShot(soundFound);
            }
            else if (sound == GAME_SOUNDS.NOT_FOUND)//not found sound
            {
                audioSource.PlayOneShot(soundNotFound);
            }
            else if (sound == GAME_SOUNDS.WRONG)//wrong sound
            {
                audioSource.PlayOneShot(soundWrong);
            }
            else if (sound == GAME_SOUNDS.WINDOW_SHOW) {
                audioSource.PlayOneShot(soundWindowShow);
            }
            else if (sound == GAME_SOUNDS.WINDOW_HIDE) {
                audioSource.PlayOneShot(soundWindowHide);
            }
        }
	}

	public void PlayButtonClick() {//BUTTON SOUND CLICK
		PlaySound (GAME_SOUNDS.BUTTON_CLICK);
	}

    public void PlayButtonClick2()
    {//BUTTON SOUND CLICK
        PlaySound(GAME_SOUNDS.BUTTON_CLICK2);
    }

    public void PlayWindowShow()
    {
        PlaySound(GAME_SOUNDS.WINDOW_SHOW);
    }

    public void PlayWindowHide()
    {
        PlaySound(GAME_SOUNDS.WINDOW_HIDE);
    }
}
