/*
 * Pooled hit effect. CreateBulletEffectLogic takes an object from the pool, places it under the
 * game layer and stores the id and type. On the first Update a clip is chosen from them, and the
 * object goes back to the pool once its animation stops. A speed set with SetMoveSpeed makes it
 * drift along its z rotation.
 */
using UnityEngine;

public class BulletEffectLogic : MoveObject2D {
	
	public EasyMotion2D.SpriteAnimation mAnimation;
	
	private int mID = 1, mType = 1;
	
	bool mIsInit;
	
	public void Init (int id, int type = 1) {
		mID = id;
		mType = type;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Called from Update rather than Start, so a pooled object whose flag was cleared by
	/// DestroySelf picks a clip again for its new id. Ids 111, 108 and 110 win over type, id -1
	/// returns the object at once, and any other type plays nothing.
	/// </summary>
	void Init () {
		if (mIsInit) return;
		mIsInit = true;
		if (mID == -1) {
			DestroySelf();
		} else if (mID == 111) {
			mAnimation.Play("RSD_boom2_Clip");
		} else if (mID == 108) {
			mAnimation.Play("bullets_b7_fade_Clip");
		} else if (mID == 110) {
			transform.localScale = new Vector3(3, 3, 1);
			mAnimation.Play("bullets_b8_fade_Clip");
		} else if (mType == 1) {
			mAnimation.Play("blood_hit-effect_Clip");
		} else if (mType == 2) {
			mAnimation.Play((string)DefensePirateTool.Choose("blood_hit-blood_Clip", "blood_hit-blood-2_Clip"));
		} else if (mType == 3) {
			mAnimation.Play("blood_dead-blood_Clip");
		}
	}
	
	float mSpeed;
	
	// Update is called once per frame
	void Update () {
		Init();
		if (!mAnimation.isPlaying) {
			DestroySelf();
		}
		if (mSpeed != 0) {
			// Direction comes from the z angle: at 0 degrees it moves along +x, and at 90 degrees
			// along +y, at mSpeed units per second.
			TransformHelper.AddPositionXY(transform, Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad) * mSpeed * Time.deltaTime,
				Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad) * mSpeed * Time.deltaTime);
		}
	}
	
	private void DestroySelf () {
		// Clears the flag and speed so the next use of this pooled object starts fresh.
		mIsInit = false;
		mSpeed = 0;
		GameObjectPool.Instance.DestroyObject(gameObject);
	}
	
	public void SetMoveSpeed (float speed) {
		mSpeed = speed;
	}
	
	public static GameObject CreateBulletEffectLogic (int id, Vector3 pos, int type = 1) {
		GameObject g = GameObjectPool.Instance.CreateObject("Bullet_Effect_Hit");
		g.transform.parent = GameMainManager.Instance.Game_Layer;
		g.transform.localScale = Vector3.one;
		g.transform.localPosition = pos;
		g.GetComponent<BulletEffectLogic>().Init(id, type);
		return g;
	}
}
