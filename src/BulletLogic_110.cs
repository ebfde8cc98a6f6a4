/*
 * Variant of the straight bullet. It starts at 1.2 scale, grows by three units per second until it
 * reaches 3.5, and loses 600 speed per second in flight.
 */
using UnityEngine;

public class BulletLogic_110 : BulletLogic_1 {
	
	public override void Start ()
	{
		base.Start ();
		mBulletLogic.transform.localScale=new Vector3(1.2f,1.2f,1);
	}
	
	public override void Update ()
	{
		base.Update ();
		if(mBulletLogic.transform.localScale.x<3.5f)
		{
			mBulletLogic.transform.localScale=new Vector3( mBulletLogic.transform.localScale.x+Time.deltaTime*3,mBulletLogic.transform.localScale.x+Time.deltaTime*3,1);
		}
		mMoveSpeed-=Time.deltaTime*600f;
	}
}
