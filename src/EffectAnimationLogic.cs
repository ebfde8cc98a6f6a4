/*
 * Pooled effect that plays a named sprite-animation clip. The first time a name is missing, the
 * clip is loaded from Resources and added. Init sets the name and type, and the one-time StartInit
 * runs on the first Start or Update. Type 1 objects go back to the pool when playback stops, while
 * other types keep running.
 */
using UnityEngine;

public class EffectAnimationLogic : MonoBehaviour {
	private string mName;
	public SpriteAnimationControl mAnimation;
	
	private int mType = 1;
	private bool mIsInit;
	
	public void Init (string fName, int type = 1) {
		mName = fName;
		mType = type;
	}
	
	// Use this for initialization
	void Start () {
		StartInit();
	}
	
	/// <summary>
	/// DestroySelf clears the guard, so a reused pooled object plays its new clip again.
	/// </summary>
	void StartInit () {
		if (mIsInit) return;
		mIsInit = true;
		if (mAnimation.mAnimation[mName] == null) {
			EasyMotion2D.SpriteAnimationClip clip = Resources.Load<EasyMotion2D.SpriteAnimationClip>(mName);
			mAnimation.mAnimation.AddClip(clip, mName);
		}
		mAnimation.ForcePlay(mName);
	}
	
	public void AddClip (string clipName) {
		if (mAnimation.mAnimation[clipName] == null) {
			EasyMotion2D.SpriteAnimationClip clip = Resources.Load<EasyMotion2D.SpriteAnimationClip>(clipName);
			mAnimation.mAnimation.AddClip(clip, clipName);
		}
	}
	
	// Update is called once per frame
	void Update () {
		StartInit();
		if (mType == 1) {
			if (!mAnimation.IsPlaying()) {
				DestroySelf();
			}
		}
	}
	
	private void DestroySelf () {
		mIsInit = false;
		GameObjectPool.Instance.DestroyObject(gameObject);
	}
}
