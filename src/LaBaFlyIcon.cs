/*
 * A reward icon that flies from the slot machine to its weapon or item slot. LaBaManager creates
 * it and calls Init with the gift ID and slot. Start builds the sprites and the target point, so
 * MoveToTarget is only meaningful after Start has run. MoveToTarget tweens the icon to the target
 * over 0.8 s, reveals the slot, plays a burst effect and destroys the icon.
 */
using UnityEngine;

public class LaBaFlyIcon : MonoBehaviour
{
	public global::UnityEngine.SpriteRenderer Spr_BG;

	public global::UnityEngine.SpriteRenderer Spr_Icon;

	public global::UIAtlas Icon_Atlas;

	private int mGiftID;

	private int mSlotID;

	private global::UnityEngine.Vector3 mTargetPoint;

	public LaBaFlyIcon()
	{
	}

	/// <summary>
	/// Builds a Unity Sprite from an NGUI atlas entry, with a centre pivot and 1 pixel per unit.
	/// The Rect y is flipped because atlas data counts from the top, e.g. texture height 1024, y
	/// 100 and height 64 give rect y 860. It also assigns the result to Spr_Icon. It logs a warning
	/// and returns null for an unknown name.
	/// </summary>
	public global::UnityEngine.Sprite GetSprite(global::UIAtlas atlas, string spriteName)
	{
		UISpriteData sprite = atlas.GetSprite(spriteName);
		if (sprite == null)
		{
			global::UnityEngine.Debug.LogWarning(string.Concat("No sprite : ", spriteName));
			return null;
		}
		global::UnityEngine.Sprite spr = global::UnityEngine.Sprite.Create(atlas.texture as global::UnityEngine.Texture2D, new global::UnityEngine.Rect((float)sprite.x, (float)(atlas.texture.height - sprite.y - sprite.height), (float)sprite.width, (float)sprite.height), new global::UnityEngine.Vector2(0.5f, 0.5f), 1f);
		this.Spr_Icon.sprite = spr;
		return spr;
	}

	public void Init(int itemID, int slotID)
	{
		this.mGiftID = itemID;
		this.mSlotID = slotID;
	}

	private void Start()
	{
		this.InitIcon();
	}

	private void Update()
	{
	}

	public void InitIcon()
	{
		this.Spr_BG.sprite = this.GetSprite(this.Icon_Atlas, "icon_item_bg");
		if (GameMainManager.GetIDType(this.mGiftID) == GameMainManager.SALE_TYPE_WEAPON)
		{
			this.Spr_Icon.sprite = this.GetSprite(this.Icon_Atlas, GameMainManager.GetIconName(this.mGiftID));
			this.Spr_Icon.transform.localScale = new global::UnityEngine.Vector3(0.7f, 0.7f, 1f);
			this.Spr_BG.gameObject.SetActive(true);
		}
		else if (GameMainManager.GetIDType(this.mGiftID) == GameMainManager.SALE_TYPE_ITEM)
		{
			this.Spr_Icon.sprite = this.GetSprite(this.Icon_Atlas, GameMainManager.GetIconName(this.mGiftID));
			this.Spr_Icon.transform.localScale = new global::UnityEngine.Vector3(0.75f, 0.75f, 1f);
			this.Spr_BG.gameObject.SetActive(true);
		}
		this.RefreshTarget();
	}

	private void RefreshTarget()
	{
		// The default target is the top centre. Weapon IDs 101-199 go to their weapon icon and
		// item IDs 201-299 to their item icon, offset by (2, -5). These ranges, unlike InitIcon,
		// do not use GetIDType.
		this.mTargetPoint = new global::UnityEngine.Vector3(0f, (float)AutoScale.mAutoHeight, 0f);
		if (this.mGiftID > 100 && this.mGiftID < 200)
		{
			// The world icon position is converted into the parent's local space, because
			// TweenPosition works in local coordinates.
			this.mTargetPoint = base.transform.parent.InverseTransformPoint(GameUIWeaponManager.Instance.GetWeaponIconPos(this.mGiftID));
		}
		else if (this.mGiftID > 200 && this.mGiftID < 300)
		{
			this.mTargetPoint = base.transform.parent.InverseTransformPoint(GameUIItemManager.Instance.GetItemIconPos(this.mGiftID)) + new global::UnityEngine.Vector3(2f, -5f, 0f);
		}
		this.mTargetPoint.z = -1020f;
	}

	private global::System.Collections.IEnumerator StartMoveToTarget()
	{
		TweenPosition.Begin(this.gameObject, 0.8f, this.mTargetPoint);
		// The wait equals the tween length, so the slot is revealed as the icon arrives.
		yield return new WaitForSeconds(0.8f);
		if (GameMainManager.GetIDType(this.mGiftID) == GameMainManager.SALE_TYPE_WEAPON)
		{
			GameUIWeaponManager.Instance.ShowWeapon(this.mSlotID);
		}
		else if (GameMainManager.GetIDType(this.mGiftID) == GameMainManager.SALE_TYPE_ITEM)
		{
			GameUIItemManager.Instance.ShowItem(this.mSlotID);
		}
		// The burst is placed in Game_Layer local space, 5 units forward in z.
		GameMainManager.Instance.CreateEffectAnimation(GameMainManager.Instance.Game_Layer.transform.InverseTransformPoint(this.transform.position) + new global::UnityEngine.Vector3(0f, 0f, -5f), "SG_SG_Clip", 1);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public void MoveToTarget()
	{
		base.StartCoroutine(this.StartMoveToTarget());
	}

	private void MoveEnd()
	{
	}
}
