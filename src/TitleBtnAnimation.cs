/*
 * Slides a button into place. Awake moves it away from its layout position by mStartOffset. Start
 * waits mDelay seconds, tweens it to the layout position plus mMidOffset over 0.3 s, then settles
 * it back over 0.15 s.
 */
using UnityEngine;
using System.Collections;

public class TitleBtnAnimation : MonoBehaviour
{
    public Vector3 mStartOffset = new Vector3();
    public Vector3 mMidOffset = new Vector3();
    public float mDelay = 0.0f;

    Vector3 mStartPos;

    // Use this for initialization
    void Awake()
    {
        Debug.Log(this.transform.localPosition);
        // Awake records the layout position before the offset is applied, so both tweens can
        // target it.
        mStartPos = this.transform.localPosition;
        this.transform.localPosition = mStartPos + mStartOffset;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(mDelay);
        TweenPosition.Begin(this.gameObject, 0.3f, mStartPos + mMidOffset);
        yield return new WaitForSeconds(0.3f);
        TweenPosition.Begin(this.gameObject, 0.15f, mStartPos);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
