/*
 * GiftDuckLogic is a component shell that passes Unity's Start and Update on to a DuckLogicBase
 * object, which keeps a back reference to the component.
 */
using UnityEngine;

public class GiftDuckLogic : MoveObject2D {
	
	public SpriteAnimationControl mAnimation;
	
	public DuckLogicBase mLogic;
	
	/// <summary>
	/// mLogic must be set here before the first Start, since Start and Update call into it.
	/// </summary>
	public void Init (DuckLogicBase logic) {
		mLogic = logic;
		logic.mGiftDuckLogic = this;
	}
	
	void Start () {
		mLogic.Start();
	}
	
	// Update is called once per frame
	void Update () {
		mLogic.Update();
	}
	
	public void DestroySelf () {
		Destroy(gameObject);
	}
}

public class DuckLogicBase {
	public GiftDuckLogic mGiftDuckLogic;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}
