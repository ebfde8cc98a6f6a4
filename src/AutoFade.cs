/*
 * On every enable, resets the UIWidget on the same object to initAlpha, then after delay seconds
 * tweens its alpha to targetAlpha over duration.
 */
using UnityEngine;

public class AutoFade : MonoBehaviour {

    public float delay;

    public float initAlpha = 1.0f;
    public float targetAlpha = 0.01f;
    public float duration = 1f;

    void OnEnable () {
        Reset();
	}

    public void Reset()
    {
        // Cancelling a pending start keeps repeated Reset calls from stacking fades, and the delay
        // restarts from this call.
        if (IsInvoking("ToStart"))
        {
            CancelInvoke("ToStart");
        }
        GetComponent<UIWidget>().alpha = initAlpha;
        Invoke("ToStart", delay);
    }
	
    void ToStart()
    {
        TweenAlpha.Begin(gameObject, duration, targetAlpha);
    }
}
