/*
 * Keeps one object alive across scenes that sends the app's task to the background, through the
 * current Unity activity, whenever Escape (the Android back key) is pressed.
 */
using UnityEngine;

public class Android_BackButtonExit : MonoBehaviour
{
    private static Android_BackButtonExit instance;

    void Start()
    {
        // A second copy, as from loading this scene again, destroys itself, so only one copy
        // handles the key.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidJavaClass unityPlayer =
        new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity =
        unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            activity.Call<bool>("moveTaskToBack", true);
        }

    }
}
