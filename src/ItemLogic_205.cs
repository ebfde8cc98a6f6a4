/*
 * Places the item above the screen at the touch x and, every 0.05 s until its lifetime ends,
 * spawns a drop item running ItemLogic_501 with this item's data. That is about 20 drops per
 * second.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ItemLogic_205 : ItemLogicBase
{
	private float mEffectTick = 0f;
	
	public ItemLogic_205 ()
	{
	}

	public override void Start ()
	{
		mItemLogic.transform.localPosition = new Vector3 (mItemLogic.mTouchPoint.x, AutoScale.mAutoHeight + 200, 0);
		mEffectTick = .05f;
		mStatus = EItemStatus.Effecting;
		GameMainManager.Instance.ActiveRainScreen (mItemData.mLifeTime);
	}
	
	public override void Update ()
	{
		if (mEffectTick > 0)
		{
			mEffectTick -= Time.deltaTime;
			if (mEffectTick <= 0)
			{
				OnEffectAttack ();
				mEffectTick = .05f;
			}
		}
		UpdateLifeTime ();
	}
	
	public override void EffectAttack ()
	{
		RandomRain ();
	}

	public void RandomRain ()
	{
		GameObject obj = ResourcesLoader.CreateObject ("Item");
		ItemLogic itemLogic = obj.GetComponent<ItemLogic> ();
		obj.transform.parent = GameMainManager.Instance.Game_Layer;
		obj.transform.localScale = Vector3.one;
		// The integer Random.Range gives x from -50 to 949.
		obj.transform.localPosition = new Vector3 (Random.Range (-50, 950), AutoScale.mAutoHeight, 0);
		itemLogic.Init(new ItemLogic_501(mItemData));

		// Set after Init but before the new object's Start, which reads the ID for its animation.
		itemLogic.mItemID = 501;
	}
}
