/*
 * Slides a button from initPos to targetPos after a delay, optionally overshooting and settling
 * back. The coroutine places the button at the start and clears the collider's trigger flag. It
 * then waits delay plus 0.2 s, tweens, and sets the trigger flag again. When start and target are
 * within 0.01 units, no tween runs.
 */
using UnityEngine;
using System.Collections;

public class TweenButtonPosition : MonoBehaviour 
{
    public Transform animateTarget;
	public Vector3 initPos;
	public Vector3 targetPos;
	public float delay;
	private float time = 0.3f;
	private const float SysDelay = 0.2f;

	public bool doXBack  = true;
	public float backRange = 10f;
	[Range(0.0f, 1.0f)]
	public float moveTimePercent = 0.9f;

	void Start()
	{
        if (animateTarget == null) animateTarget = transform;
		StartCoroutine (Animate ());
	}
	
	IEnumerator Animate()
	{			
        animateTarget.localPosition = initPos;
        BoxCollider collider = animateTarget.gameObject.GetComponent<BoxCollider>();
        if (collider)
        {
            collider.isTrigger = false;
        }
		yield return new WaitForSeconds(delay + SysDelay);
		
        if (Vector3.Distance(initPos, targetPos) > 0.01f)
        {
		    if(doXBack)
		    {
			    // From x = 100 to x = 0 the sign is 1 and the offset is 10. The button reaches x =
			    // -10 in 0.27 s, then x = 0 in the remaining 0.03 s. Equal x values give sign 0,
			    // so both legs end at the target.
			    float sign = TweenButtonPosition.GetSign(initPos.x - targetPos.x);
			    float offset = backRange * sign;
		    
			    Vector3 tempPos = new Vector3(targetPos.x - offset, targetPos.y , targetPos.z);
			    float tempTime = time * moveTimePercent;
			    TweenPosition.Begin(animateTarget.gameObject, tempTime, tempPos);
			    yield return new WaitForSeconds(tempTime);
    		
			    TweenPosition.Begin(animateTarget.gameObject, time - tempTime, targetPos);		
			    yield return new WaitForSeconds(time - tempTime);
		    }
		    else
		    {
			    TweenPosition.Begin(animateTarget.gameObject, time, targetPos);
			    yield return new WaitForSeconds(time);
		    }
        }

        if(collider)
        {
            collider.isTrigger = true;
        }

        yield return null;
	}

	/// <summary>
	/// Returns 1, -1 or 0; unlike Mathf.Sign, zero maps to 0.
	/// </summary>
	public static float GetSign(float value)
	{
		if(value > 0)
		{
			return 1;
		}
		else if(value < 0)
		{
			return -1;
		}
		else{
			return 0;
		}
	}

}
