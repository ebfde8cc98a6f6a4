/*
 * Variant of the straight bullet. It starts at 0.4 scale, grows by one unit per second until it
 * reaches 1.5, and loses 600 speed per second while flying.
 */
using UnityEngine;

public class BulletLogic_108 : BulletLogic_1 {
	
	public override void Start ()
	{
		base.Start ();
		mBulletLogic.transform.localScale=new Vector3(0.4f,0.4f,1);
	}
	
	public override void Update ()
	{
		base.Update ();
		if(mBulletLogic.transform.localScale.x<1.5f)
		{
			mBulletLogic.transform.localScale=new Vector3( mBulletLogic.transform.localScale.x+Time.deltaTime,mBulletLogic.transform.localScale.x+Time.deltaTime,1);
		}
		mMoveSpeed-=Time.deltaTime*600f;
	}
}
