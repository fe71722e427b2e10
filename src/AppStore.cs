/*
 * Opens linkURL, typically when a button calls Open.
 */
using UnityEngine;

public class AppStore : MonoBehaviour {

    public string linkURL;

    public void Open() {
        Application.OpenURL(linkURL);
    }
}
