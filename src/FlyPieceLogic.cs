/*
 * Debris piece. CreatePiece takes it from the pool with a random scale of 0.9–1.5 and a random z
 * rotation. The one-time InitSelf picks a random sprite, caps the ground line at mLandMaxY and
 * launches it upward under gravity. While Moving it bounces off the screen sides. From its first
 * ground contact it fades at 2 alpha per second, so it is gone in 0.5 s, and then it goes back to
 * the pool. It spins according to its horizontal speed.
 */
using UnityEngine;

public class FlyPieceLogic : MoveObject2D {
	
	private bool mIsInit;
	private bool mIsTouch;
	float mStartY;
	private EFlyPieceStatus mStatus;
	
	enum EFlyPieceStatus {
		Deactive,
		Moving,
		Fading,
	}
	
	public Sprite[] mSpriteList;
	public SpriteRenderer mRender;
	
	/// <summary>
	/// Does nothing; the setup is done lazily in InitSelf, so a pooled object is set up again after
	/// DestroySelf clears mIsInit.
	/// </summary>
	public void Init () {
	}
	
	// Use this for initialization
	void Start () {
		InitSelf();
	}
	
	// Update is called once per frame
	void Update () {
		InitSelf();
		MoveUpdate(1);
		if (mStatus == EFlyPieceStatus.Moving) {
			if (transform.localPosition.x > AutoScale.mAutoWidth) {
				mHSpeed = -(Mathf.Abs(mHSpeed));
			}
			if (transform.localPosition.x < 0) {
				mHSpeed = (Mathf.Abs(mHSpeed));
			}
		}
		if (mIsTouch) {
			Color color = mRender.color;
			color.a -= Time.deltaTime * 2;
			mRender.color = color;
			if (color.a <= 0) {
				DestroySelf();
			}
		}
		// Bounces keep halving the speed while the fade started by the first contact goes on.
		if (mVSpeed < 0) {
			if (transform.localPosition.y < mStartY) {
				mVSpeed = -mVSpeed * 0.5f;
				TransformHelper.SetPositionY(transform, mStartY);
				if (!mIsTouch) {
					mIsTouch = true;
				}
			}
		}
		// Turns by -mHSpeed degrees per second, so the spin reverses whenever a side bounce flips
		// the horizontal speed.
		transform.localEulerAngles = new Vector3(0, 0, transform.localEulerAngles.z - mHSpeed * Time.deltaTime);
	}
	
	private void InitSelf () {
		if (mIsInit) {
			return;
		}
		mIsInit = true;
		mIsTouch = false;
		mStatus = EFlyPieceStatus.Moving;
		mRender.color = Color.white;
		mRender.sprite = (mSpriteList[Random.Range(0, mSpriteList.Length)]);
		mStartY = transform.localPosition.y;
		if (mStartY > LevelDataCenter.Instance.mLandMaxY) {
			mStartY = LevelDataCenter.Instance.mLandMaxY;
		}
		TransformHelper.SetPositionZ(transform, mStartY / 100f);
		SetMotion(Random.Range(-500, 500), Random.Range(600, 1500), -1960);
	}
	
	/// <summary>
	/// Resets the flags so the next use from the pool runs InitSelf again.
	/// </summary>
	private void DestroySelf () {
		mStatus = EFlyPieceStatus.Deactive;
		mIsInit = false;
		mIsTouch = false;
		GameObjectPool.Instance.DestroyObject(gameObject);
	}
	
	public static void CreatePiece (Vector3 pos) {
		GameObject g = GameObjectPool.Instance.CreateObject("FlyPiece");
		g.transform.parent = GameMainManager.Instance.Game_Layer;
		float scale = Random.Range(0.9f, 1.5f);
		g.transform.localScale = new Vector3(scale, scale, 1);
		g.transform.localPosition = pos;
		g.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
		g.GetComponent<FlyPieceLogic>().Init();
	}
}
