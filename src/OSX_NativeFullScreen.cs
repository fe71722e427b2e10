/*
 * Declares an empty component with no behavior of its own.
 */
using UnityEngine;


public class OSX_NativeFullScreen : MonoBehaviour {
	
}
