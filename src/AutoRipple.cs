/*
 * Spawns ripple effects from the FX/FX_Ripple prefab under a parent transform, either on a timer
 * started when the component is enabled or through the public CreateRipple overloads. Each ripple
 * is a coroutine that places one instance, waits a third of its TweenAlpha duration and places a
 * second one, and both are destroyed when the duration ends.
 */
using UnityEngine;
using System.Collections;

public class AutoRipple : MonoBehaviour 
{
	public CreateWay createWay = CreateWay.Automatic;
	
	public Transform parent;

	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	public float delay = 0.0f;

	[Range(1f, 120f)]
	public float rate = 5f;

	[Range(0f, 1f)]
	public float chance = 1f;

	void OnEnable()
	{
		if(parent == null) parent = transform;

		// The guard stops a second repeating schedule being added when the object is enabled
		// again. The first delay is drawn from delay to delay+1 and the interval from rate to
		// rate+1, and both are drawn once per schedule.
		if(!IsInvoking("CreateRipple"))
		{
			InvokeRepeating("CreateRipple", (Random.Range(this.delay, this.delay+1f)), (Random.Range(this.rate, this.rate+1f)));
		}
	}

	public void CreateRipple()
	{
		// Only Automatic mode rolls against chance; Manual always spawns. With chance 0.3, about
		// three timer ticks in ten produce a ripple.
		if(createWay == CreateWay.Automatic)
		{
			if(Random.value <= chance)
			{
				this.CreateRipple(this.parent, this.localPosition, this.localScale);
			}
		}
		else
		{
			this.CreateRipple(this.parent, this.localPosition, this.localScale);
		}
	}

	public void CreateRipple(Transform pa, Vector3 pos)
	{
		CreateRipple(pa, pos, this.localScale);
	}

	public void CreateRipple(Transform pa, Vector3 pos, Vector3 scale)
	{
		StartCoroutine(this.Ripple(pa, pos, scale));
	}

	protected IEnumerator Ripple(Transform parent, Vector3 pos, Vector3 scale)
	{
		GameObject fx_obj = GameObject.Instantiate(LoadRippleFxPrefab()) as GameObject ;
		fx_obj.transform.parent = parent;
		fx_obj.transform.localScale = scale;
		fx_obj.transform.localPosition = pos;

		// The prefab needs a TweenAlpha in its children. For example, a duration of 1.5 s places
		// the second ripple 0.495 s after the first, and each lives 1.5 s.
		float time = fx_obj.GetComponentInChildren<TweenAlpha>().duration;
		Destroy(fx_obj, time); // lifeTime is animation time

		yield return new WaitForSeconds(time * 0.33f);
		
		GameObject fx_obj2 = GameObject.Instantiate(LoadRippleFxPrefab()) as GameObject ;
		fx_obj2.transform.parent = parent;
		// The second ripple always uses unit scale, whatever scale was passed in.
		fx_obj2.transform.localScale = Vector3.one;
		fx_obj2.transform.localPosition = pos;
		Destroy(fx_obj2, time); // lifeTime is animation time
	}
	
	GameObject LoadRippleFxPrefab()
	{
		return  Resources.Load<GameObject>("FX/FX_Ripple");
	}
	
	public enum CreateWay
	{
		Automatic,
		Manual,
	}

}
