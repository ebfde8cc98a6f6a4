/*
 * Defines a gift record and the object that carries a collected gift to its destination and
 * credits it. Init(GiftData) copies the ID and count, picks the icon and resets the flags. The
 * first Start or Update then computes the target. Gold is launched with random motion and bounces
 * twice before flying off; other gifts are tweened up and then to the target. EndMove credits the
 * gift by ID range, raises the gift-removal event and returns the object to the pool.
 */
using UnityEngine;
using System.Collections;

public class GiftData
{
	/// <summary>
	/// Stays -1 when the empty constructor is used.
	/// </summary>
	public int mGiftID = -1;
	public int mGiftCount;

	public GiftData()
	{
	}

	public GiftData(int id, int count)
	{
		mGiftID = id;
		mGiftCount = count;
	}
}

public class GiftLogic : MoveObject2D {

	public int mGiftID;
	public int mCount;

	private float mMoveTime = 0.5f;

	private Vector3 mTargetPoint;

	public SpriteRenderer Spr_Icon;
	public SpriteRenderer Spr_BG;

	public UIAtlas Icon_Atlas;

	private float mStartY;

	private bool mIsInit;

	public AnimationCurve mMoveAnimation_1;
	public AnimationCurve mMoveAnimation_2;

	private bool mCanGet;
	private int mHitCount;


	/// <summary>
	/// Flips the Y origin, because atlas entries are measured from the top and Sprite.Create
	/// measures from the bottom; e.g. a 64-tall entry at y 0 in a 1024 texture gives rect y 960.
	/// Returns null if the name is missing.
	/// </summary>
	public Sprite GetSprite(UIAtlas atlas, string spriteName)
	{
		UISpriteData sprite = atlas.GetSprite(spriteName);
		if (sprite == null) {
			return null;
		}

		Sprite spr = Sprite.Create(atlas.texture as Texture2D, 
		                                     new Rect(sprite.x, atlas.texture.height - sprite.y - sprite.height, sprite.width, sprite.height), 
		                                     new Vector2(0.5f, 0.5f), 1f);

		Spr_Icon.sprite = spr;
		
		return spr;
	}

	public void InitIcon()
	{
		Spr_BG.sprite = GetSprite (Icon_Atlas, "icon_item_bg");
		if (mGiftID == (int)EGiftID.Gold) {
			Spr_Icon.sprite = GetSprite(Icon_Atlas, "icon_gold");
			Spr_Icon.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			Spr_BG.gameObject.SetActive ( false );

		} else if (mGiftID == (int)EGiftID.HP) {
			Spr_Icon.sprite = GetSprite (Icon_Atlas, "Icon_HPBottle");
			// Scales the HP bottle so it shows 72 units square whatever the sprite's pixel size.
			Spr_Icon.transform.localScale = new Vector3 (72.0f / Spr_Icon.sprite.rect.width, 72.0f / Spr_Icon.sprite.rect.height, 1.0f); 

			Spr_BG.gameObject.SetActive ( true );
		} else if(GameMainManager.GetIDType(mGiftID) == GameMainManager.SALE_TYPE_WEAPON) {
			Spr_Icon.sprite = GetSprite (Icon_Atlas, GameMainManager.GetIconName(mGiftID));
			Spr_Icon.transform.localScale = new Vector3 (0.55f, 0.55f, 1.0f);

			Spr_BG.gameObject.SetActive ( true );
		} else if(GameMainManager.GetIDType(mGiftID) == GameMainManager.SALE_TYPE_ITEM)
		{
			Spr_Icon.sprite = GetSprite (Icon_Atlas, GameMainManager.GetIconName(mGiftID));
			Spr_Icon.transform.localScale = new Vector3 (0.6f, 0.6f, 1.0f);

			Spr_BG.gameObject.SetActive ( true );
		}
	}

	public void Init(GiftData data)
	{
		mGiftID = data.mGiftID;
		mCount = data.mGiftCount;
		InitIcon ();

		mHitCount = 0;

		mCanGet = false;
		// Clearing mIsInit lets the lazy setup in Init() run again on the next Start or Update.
		mIsInit = false;
	}

	void Start ()
	{
		Init ();
	}

	/// <summary>
	/// Update calls this every frame; the mIsInit flag makes every call after the first return at
	/// once.
	/// </summary>
	private void Init()
	{
		if (mIsInit) {
			return;	
		}

		mIsInit = true;
		RefreshTarget ();

		if (mGiftID == (int)EGiftID.Gold) {
			mStartY = transform.localPosition.y;
			// Clamps the bounce floor to the land height and derives Z from it, so y 300 gives z
			// 3.
			if(mStartY > LevelDataCenter.Instance.mLandMaxY)
			{
				mStartY = LevelDataCenter.Instance.mLandMaxY;
			}
			TransformHelper.SetPositionZ( transform, mStartY / 100);
			SetMotion (Random.Range (-200, 200), Random.Range (600, 1000), -1960);

		} else {
			StartCoroutine( StartMove());
		}
	}

	/// <summary>
	/// Path for non-gold gifts: a 0.25 s hop of 100 units, the flight to the target, a scale reset
	/// and an effect, then EndMove after about 1 s with the 0.5 s move time.
	/// </summary>
	private IEnumerator StartMove()
	{
		TweenPosition.Begin (gameObject, 0.25f, transform.localPosition + new Vector3 (0, 100, 0)).animationCurve = mMoveAnimation_1;
		yield return new WaitForSeconds (0.25f);

		TweenPosition.Begin (gameObject, mMoveTime, mTargetPoint).animationCurve = mMoveAnimation_2;
		yield return new WaitForSeconds (mMoveTime);
		
		TweenScale.Begin (gameObject, 0.15f, new Vector3(1.0f, 1.0f , 1.0f));
		yield return new WaitForSeconds (0.1f);

		GameObject effect = GameMainManager.Instance.CreateEffectAnimation (transform.localPosition, "SG_SG_Clip", 1);
		if (mGiftID == (int)EGiftID.Gold) {
			effect.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		}

		yield return new WaitForSeconds (0.15f);

		EndMove ();
	}

	private IEnumerator StartMove2()
	{
		TransformHelper.SetPositionZ( transform, -600 );
		TweenPosition.Begin (gameObject, mMoveTime, mTargetPoint).animationCurve = mMoveAnimation_2;
		yield return new WaitForSeconds (mMoveTime);
		
		TweenScale.Begin (gameObject, 0.15f, new Vector3(1.0f, 1.0f , 1.0f));
		yield return new WaitForSeconds (0.1f);

		GameMainManager.Instance.CreateEffectAnimation (transform.localPosition + new Vector3(0, 0, -30), "FX_GoldEnd", 1);
		
		yield return new WaitForSeconds (0.15f);
		
		EndMove ();
	}

	private IEnumerator StartScaleGold()
	{
		TweenScale.Begin (gameObject, 0.1f, new Vector3(1.2f, 0.8f , 1.0f));
		yield return new WaitForSeconds (0.15f);
		TweenScale.Begin (gameObject, 0.1f, new Vector3(1.0f, 1.0f , 1.0f));
	}

	void Update ()
	{
		Init ();
		// Gold moves itself only until it has landed twice; after that StartMove2 tweens it.
		if (mGiftID == (int)EGiftID.Gold && mHitCount <= 1) {
			MoveUpdate(1f);
			if (mVSpeed < 0)
			{
				if(transform.localPosition.y <= mStartY)
				{
					GameMainManager.Instance.CreateEffectAnimation(transform.localPosition, "FX_GoldDrop", 1);

					// Each landing reflects and halves the vertical speed, e.g. -800 becomes 400.
					mVSpeed = - mVSpeed * 0.5f;
					TransformHelper.SetPositionY( transform, mStartY );
					mHitCount ++;
					StartCoroutine(StartScaleGold());

					if(mHitCount == 2)
					{
						StartCoroutine(StartMove2());
					}
				}
			}
			// Keeps coins between x 0 and mAutoWidth by turning the horizontal speed back inward.
			if(transform.localPosition.x > AutoScale.mAutoWidth)
			{
				mHSpeed = -Mathf.Abs(mHSpeed);
			}
			if(transform.localPosition.x < 0)
			{
				mHSpeed = Mathf.Abs(mHSpeed);
			}
		}
	}

	/// <summary>
	/// Defaults to (0, mAutoHeight). IDs 101-199 aim at the weapon icon, 201-299 at the item icon
	/// offset by (2, -5), gold at the gold_icon object and HP near the player; gem keeps the
	/// default. Z is forced to -600 in every case.
	/// </summary>
	void RefreshTarget()
	{
		mTargetPoint = new Vector3 (0, AutoScale.mAutoHeight, 0);
		if (mGiftID > 100 && mGiftID < 200) {
			mTargetPoint = transform.parent.InverseTransformPoint ( GameUIWeaponManager.Instance.GetWeaponIconPos( mGiftID ));
		} else if (mGiftID > 200 && mGiftID < 300) {
			mTargetPoint = transform.parent.InverseTransformPoint( GameUIItemManager.Instance.GetItemIconPos(mGiftID)) 
										+ new Vector3(2, -5, 0);
		} else if (mGiftID == (int)EGiftID.Gold) {
			mTargetPoint = transform.parent.InverseTransformPoint( GameObject.Find("gold_icon").transform.position);
		} else if (mGiftID == (int)EGiftID.Gem)
		{
		} else if (mGiftID == (int)EGiftID.HP)
		{
			mTargetPoint = GameMainManager.Instance.Player.transform.localPosition + new Vector3(-80, 100, 0.0f);
		}
		mTargetPoint.z = -600;
	}

	private void MoveToTarget()
	{
		TweenPosition.Begin (gameObject, mMoveTime, mTargetPoint);
		Invoke ("EndMove", mMoveTime);
	}

	/// <summary>
	/// Uses the same ID ranges as RefreshTarget; HP adds 0.1 to the player's health, and gem
	/// credits nothing.
	/// </summary>
	private void EndMove()
	{
		if (mGiftID > 100 && mGiftID < 200) {
			GameUIWeaponManager.Instance.AddBullet( mGiftID, mCount);
		} else if (mGiftID > 200 && mGiftID < 300) {
			GameUIItemManager.Instance.AddItemAmount( mGiftID, mCount);
		} else if (mGiftID == (int)EGiftID.Gold) {
			GameUIGoldManager.Instance.AddGold( mCount );
		} else if (mGiftID == (int)EGiftID.Gem)
		{
		} else if (mGiftID == (int)EGiftID.HP)
		{
			GameMainManager.Instance.mPlayerLogic.AddHP( 0.1f );
		}

		GameMainManager.Instance.EventRemoveGift ();

		DestroySelf ();
	}

	private void DestroySelf()
	{
		GameObjectPool.Instance.DestroyObject (gameObject);
	}
}
