/*
 * A wandering ship that registers with the game manager. It flies between random targets at 500
 * units per second for 10 or 11 seconds, then unregisters, leaves toward (0, mAutoHeight) at 1000
 * and destroys itself. Attacked stops it, spawns a gift, unregisters it and destroys it after one
 * second while the death clip plays.
 */
using UnityEngine;

public class ShipLogic_Normal : ShipLogicBase {

	private float mLifeTime;
	private bool mIsDie;

	public void RandomTarget()
	{
		mTargetPoint = new Vector3 (Random.Range (260, AutoScale.mAutoWidth), Random.Range (300, AutoScale.mAutoHeight - 200), -10);
	}

	public override void Start ()
	{
		mLifeTime = Random.Range (10, 12);
		RandomTarget();
		mState = 1;

		GameMainManager.Instance.AddShip (this);
	}
	
	public override void Update ()
	{
		// All movement and the life timer pause while the game is not in the playing state.
		if(GameMainManager.Instance.mGameStatus != EGameStatus.Playing)
		{
			return;
		}
		if (mIsDie) {
			return;
		}

		if (mState == 1) {
            mLifeTime -= Time.deltaTime;

			if (mShipLogic.DistanceToPoint (mTargetPoint) > 10) {
				mShipLogic.MoveToPoint (mTargetPoint, 500 * Time.deltaTime);

			} else {
				RandomTarget();
			}

            if (mLifeTime <= 0)
            {
                mState = 2;
                mTargetPoint = new Vector3(0, AutoScale.mAutoHeight, 0);

				GameMainManager.Instance.RemoveShip(this);
            }
		} else if (mState == 2) {
			if (mShipLogic.DistanceToPoint (mTargetPoint) > 10) {
				mShipLogic.MoveToPoint (mTargetPoint, 1000 * Time.deltaTime);
			} else {

				mShipLogic.DestroySelf ();
			}
		}
	}

	public void Attacked()
	{
		mIsDie = true;
		CreateGift ();

		GameMainManager.Instance.RemoveShip(this);

		mShipLogic.PlayDie ();

		Object.Destroy (mShipLogic.gameObject, 1);
	}

	public void CreateGift()
	{
		Debug.Log ("CreateGift");
		GameMainManager.Instance.CreateShipGift (mShipLogic.transform.localPosition);
	}
}
