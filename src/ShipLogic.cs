/*
 * Host component for thief ships: Init chooses the start or normal behaviour by type, and Start
 * and Update forward to it. It also plays named clips. For the steal animation it spawns one icon
 * per owned weapon and item, 0.1 s apart; each icon is tweened into the ship and destroyed after
 * 0.3 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipLogic : MoveObject2D {

	public EasyMotion2D.SpriteAnimation mAnimation;

	public ShipLogicBase mLogic;

	void Start () {
		if (mLogic != null)
		{
			mLogic.Start();
		}
	}
	
	void Update () {
		if (mLogic != null) {
			mLogic.Update();
		}
	}

	public void DestroySelf()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// Types other than 1 or 2 leave mLogic as it was.
	/// </summary>
	public void Init(int type = 1)
	{
		if (type == 1) {
			mLogic = new ShipLogic_Start();
			mLogic.mShipLogic = this;
		} else if (type == 2) {
			mLogic = new ShipLogic_Normal();
			mLogic.mShipLogic = this;
		}
	}
	
	public void PlayAnimation(string str)
	{
		mAnimation.Play (str);
	}

	public void PlayAttack()
	{
		PlayAnimation ("thief_attack_Clip");
	}

	public void PlayMove()
	{
		PlayAnimation ("thief_move_Clip");
	}

	public void PlayDie()
	{
		PlayAnimation ("thief_dead_Clip");
	}

	public void CreateIcon( int id)
	{
		GameObject obj = GameMainManager.Instance.CreateStealIcon (id);

		TweenPosition.Begin (obj, 0.3f, transform.localPosition + new Vector3(-20, 40));
		TweenScale.Begin (obj, 0.3f, new Vector3(0.4f, 0.4f, 1.0f));

		Destroy (obj, 0.3f);
	}

	public void CreateIcons()
	{
		StartCoroutine (StartCreateIcons ());
	}

	/// <summary>
	/// Lists owned weapons except the persistent one, then all items; ShipLogic_Start also uses
	/// this count to set its wait time.
	/// </summary>
	public List<int> GetStealIcons()
	{
		List<int> ret = new List<int> ();
		foreach (int weaponID in LevelDataCenter.Instance.mWeaponList) {
			if(weaponID != GlobalVar.PersistentWeaponID)
				ret.Add(weaponID);
		}
		foreach (int itemID in LevelDataCenter.Instance.mItemList) {
			ret.Add(itemID);
		}

		return ret;
	}

	System.Collections.IEnumerator StartCreateIcons()
	{
		List<int> ret = GetStealIcons ();
		for (int i = 0; i < ret.Count; i ++) {
			CreateIcon(ret[i]);
			yield return new WaitForSeconds(0.1f);
		}
	}
}
