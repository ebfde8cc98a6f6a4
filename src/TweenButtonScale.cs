/*
 * Plays an entry animation on animateTarget, which defaults to this object's own transform. It
 * sets initScale, optionally makes the widget nearly invisible, and waits delay plus a fixed 0.2
 * s. It then scales to targetScale and fades in, either directly over 0.5 s or with an
 * overshoot-and-settle sequence. The BoxCollider is held as non-trigger for the whole run and
 * switched to trigger at the end, as GameOverDialog also does for its buttons.
 */
using UnityEngine;
using System.Collections;

public class TweenButtonScale : MonoBehaviour {

    private const float SysDelay = 0.2f;
    public Transform animateTarget;
    public float delay;
    public Vector3 initScale = new Vector3(0.5f, 0.5f, 1f);
    public Vector3 targetScale = Vector3.one;
    float time = 0.5f;

    public bool doXBack = true;
    [Range(0, 1)] private float backRange = 0.1f;

    public bool hideWhenStart = true;
    
    /// <summary>
    /// The bounce steps take 6, 5 and 4 of these 15 parts, so they last 0.4 s, about 0.333 s and
    /// about 0.267 s, one second in total.
    /// </summary>
    float TotalFrame = 15;

    void Start() {
        if (animateTarget == null) {
            animateTarget = transform;
        }
        StartCoroutine(Animate());
    }

    IEnumerator Animate() {
 
        animateTarget.localScale = initScale;
        BoxCollider collider = animateTarget.gameObject.GetComponent<BoxCollider>();
        if (collider) {
            collider.isTrigger = false;
        }
        UIWidget widget = animateTarget.GetComponent<UIWidget>();
        if (hideWhenStart && widget) {
            widget.alpha = 0.01f;
        }
        yield return new WaitForSeconds(delay + SysDelay);

        // When the two scales are closer than 0.01, scaling is skipped and only the fade-in runs,
        // and only if hideWhenStart is set.
        if (Vector3.Distance(initScale, targetScale) > 0.01f) {
            if (doXBack == true) {
                float sign = TweenButtonPosition.GetSign(initScale.x - targetScale.x);
                // Example: with the default backRange of 0.1 and a targetScale of 1, x and y go to
                // 1 − 0.1×sign, then 1 + 0.1×sign, then 1. Here sign comes from
                // TweenButtonPosition.GetSign of initScale.x − targetScale.x, and z stays at the
                // target's z.
                float offset = backRange * sign;
                Vector3 tempScale = new Vector3(targetScale.x - offset, targetScale.y - offset, targetScale.z);
                float tempTime = 6f / TotalFrame;
                TweenScale.Begin(animateTarget.gameObject, tempTime, tempScale);
                if (hideWhenStart) {
                    // The fade runs only during the first bounce step, reaching alpha 1 before the
                    // overshoot reverses.
                    TweenAlpha.Begin(animateTarget.gameObject, tempTime, 1f);
                }
                yield return new WaitForSeconds(tempTime);

                offset = -offset;
                tempScale = new Vector3(targetScale.x - offset, targetScale.y - offset, targetScale.z);
                tempTime = 5f / TotalFrame;
                TweenScale.Begin(animateTarget.gameObject, tempTime, tempScale);
                yield return new WaitForSeconds(tempTime);

                tempTime = 4f / TotalFrame;
                TweenScale.Begin(animateTarget.gameObject, tempTime, targetScale);
                yield return new WaitForSeconds(tempTime);
            } else {
                if (hideWhenStart) {
                    TweenAlpha.Begin(animateTarget.gameObject, time, 1f);
                }
                TweenScale.Begin(animateTarget.gameObject, time, targetScale);
                yield return new WaitForSeconds(time);
            }
        } else if (hideWhenStart) {
            TweenAlpha.Begin(animateTarget.gameObject, time, 1f);
        }
        if (collider) {
            collider.isTrigger = true;
        }
        yield return null;
    }
}
