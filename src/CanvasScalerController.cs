/*
 * On Awake, makes the sibling CanvasScaler scale by screen width alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScalerController : MonoBehaviour
{
    void Awake()
    {
        gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.0f;       
    }
}
