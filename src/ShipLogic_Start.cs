/*
 * Opening steal sequence: the ship flies to a point above the player and plays the attack and icon
 * animations. After a wait it empties the player's items, weapon bullets and loaded bullets. It
 * then flies off, destroys itself and starts the game.
 */
using UnityEngine;

public class ShipLogic_Start : ShipLogicBase {

	private float mTick;

	public override void Start ()
	{
		mTargetPoint = GameMainManager.Instance.Player.transform.localPosition + new Vector3 (50, 200, 0);
		mState = 1;
	}

	public override void Update ()
	{
		if (mState == 1) {
			if (mShipLogic.DistanceToPoint(mTargetPoint) > 10) {
				mShipLogic.MoveToPoint( mTargetPoint, 300 * Time.deltaTime);

				TransformHelper.SetPositionZ( mShipLogic.transform, -30);
			} else {
				mShipLogic.CreateIcons();
				mShipLogic.PlayAttack();
				mState = 2;

				// The wait grows with the number of stolen icons, e.g. 5 icons give 5 * 0.3 + 0.5
				// = 2 s.
				mTick = mShipLogic.GetStealIcons().Count * 0.3f + 0.5f;
			}

		} else if (mState == 2) {
			mTick -= Time.deltaTime;
			if(mTick < 0)
			{
				mState = 3;
				mTargetPoint = new Vector3(0, AutoScale.mAutoHeight, -10);

				GameUIItemManager.Instance.ClearItemAmount();
				GameUIWeaponManager.Instance.ClearWeaponBullet();
				GameMainManager.Instance.mPlayerLogic.ClearAllBullet();
				
				mShipLogic.PlayMove();
			}
		} else if (mState == 3) {
			if (mShipLogic.DistanceToPoint(mTargetPoint) > 10) {
				mShipLogic.MoveToPoint( mTargetPoint, 1000 * Time.deltaTime);
			} else {
				mShipLogic.DestroySelf();
				GameMainManager.Instance.StartGame();
			}			
		}
	}
}
