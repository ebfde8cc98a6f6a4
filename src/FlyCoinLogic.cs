/*
 * Coin dropped as a gift. On its first Update it launches with a random sideways and upward speed
 * under gravity of -1960. It bounces twice on its ground line and squashes on each bounce. It then
 * tweens to the "gold_icon" object, adds mCount gold, plays a coin sound and goes back to the
 * pool. The ground line is the spawn y capped at mLandMaxY, and x bounces inside 0..mAutoWidth.
 */
using UnityEngine;
using System.Collections;

public class FlyCoinLogic : MoveObject2D {
	
	int mCount;
	
	public void Init (int count) {
		mCount = count;
		// Resets the bounce count for a reused pooled coin; the launch flag is reset in
		// DestroySelf.
		mHitCount = 0;
	}
	
	bool mIsUpdateInit;
	void UpdateInit () {
		if (mIsUpdateInit) {
			return;
		}
		mIsUpdateInit = true;
		mStartY = transform.localPosition.y;
		if (mStartY > LevelDataCenter.Instance.mLandMaxY) {
			mStartY = LevelDataCenter.Instance.mLandMaxY;
		}
		// Depth follows the ground height, z = y / 100, so y 250 gives z 2.5.
		TransformHelper.SetPositionZ(transform, mStartY / 100f);
		SetMotion(Random.Range(-200, 200), Random.Range(600, 1000), -1960);
	}
	
	void Start () {
		RefreshTarget();
	}
	
	Vector3 mTargetPoint;
	float mStartY;
	int mHitCount;
	public AnimationCurve mMoveAnimation_2;
	
	float mMoveTime = 0.5f;
	
	// Update is called once per frame
	void Update () {
		UpdateInit();
		// Physics runs only until the second bounce; after that the tween in StartMove2 moves the
		// coin.
		if (mHitCount <= 1) {
			MoveUpdate(1);
			if (mVSpeed < 0) {
				if (transform.localPosition.y <= mStartY) {
					GameMainManager.Instance.CreateEffectAnimation(transform.localPosition, "FX_GoldDrop");
					// Each bounce halves the speed and reverses it, so a coin falling at -800
					// leaves the ground at 400.
					mVSpeed = -mVSpeed * 0.5f;
					TransformHelper.SetPositionY(transform, mStartY);
					mHitCount ++;
					StartCoroutine(StartScaleGold());
					if (mHitCount == 2) {
						StartCoroutine(StartMove2());
					}
				}
			}
			if (transform.localPosition.x > AutoScale.mAutoWidth) {
				mHSpeed = -(Mathf.Abs(mHSpeed));
			}
			if (transform.localPosition.x < 0) {
				mHSpeed = (Mathf.Abs(mHSpeed));
			}
		}
	}
	
	/// <summary>
	/// Pulls the coin forward to z -600, tweens for mMoveTime (0.5 s), plays the end effect, and
	/// then waits 0.15 s more before paying out.
	/// </summary>
	IEnumerator StartMove2 () {
		TransformHelper.SetPositionZ(transform, -600);
		TweenPosition.Begin(gameObject, mMoveTime, mTargetPoint).animationCurve = mMoveAnimation_2;
		yield return new WaitForSeconds(mMoveTime);
		GameMainManager.Instance.CreateEffectAnimation(transform.localPosition + new Vector3(0, 0, -30), "FX_GoldEnd");
		yield return new WaitForSeconds(0.15f);
		EndMove();
	}
	
	IEnumerator StartScaleGold () {
		TweenScale.Begin(gameObject, 0.1f, new Vector3(1.2f, 0.8f, 1));
		yield return new WaitForSeconds(0.15f);
		TweenScale.Begin(gameObject, 0.1f, new Vector3(1, 1, 1));
	}
	
	private void EndMove () {
		GameUIGoldManager.Instance.AddGold(mCount);
		GameMainManager.Instance.EventRemoveGift();
		OOAudioPlayer.Instance.PlaySound("game/game_add_coin");
		DestroySelf();
	}
	
	private void RefreshTarget () {
		// Runs in Start and converts the icon's world position into the parent's local space,
		// matching the coin's localPosition; z is forced to the same -600 as the flight.
		mTargetPoint = transform.parent.InverseTransformPoint(GameObject.Find("gold_icon").transform.position);
		mTargetPoint.z = -600;
	}
	
	private void DestroySelf () {
		GameObjectPool.Instance.DestroyObject(gameObject);
		mIsUpdateInit = false;
	}
}
