/*
 * Shows the icon of a stolen item. Init stores the ID, then Start calls InitIcon, which picks the
 * sprite and scale by ID; gold hides the background.
 */
using UnityEngine;

public class StealIconLogic : MonoBehaviour {

	public int mID;
	
	public SpriteRenderer Spr_Icon;
	public SpriteRenderer Spr_BG;

	public UIAtlas GameUI_Atlas;
	public UIAtlas Icon_Atlas;

	void Start () {
		InitIcon ();
	}
	
	void Update () {
	}

	/// <summary>
	/// Must be called before the first frame, because Start reads mID to build the icon.
	/// </summary>
	public void Init(int id)
	{
		mID = id;
	}
	
	/// <summary>
	/// Flips the Y origin from the top of the atlas to the bottom, e.g. an entry 32 tall at y 100
	/// in a 512 texture gives rect y 380.
	/// </summary>
	public Sprite GetSprite(UIAtlas atlas, string spriteName)
	{
		UISpriteData sprite = atlas.GetSprite(spriteName);

		Sprite spr = Sprite.Create(atlas.texture as Texture2D, 
		                                     new Rect(sprite.x, atlas.texture.height - sprite.y - sprite.height, sprite.width, sprite.height), 
		                                     new Vector2(0.5f, 0.5f), 1f);
		
		Spr_Icon.sprite = spr;
		
		return spr;
	}
	
	
	public void InitIcon()
	{
		Spr_BG.sprite = GetSprite (GameUI_Atlas, "item_bg");
		if (mID == 0) {
			Spr_Icon.sprite = GetSprite(Icon_Atlas, "icon_gold");
			Spr_Icon.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			Spr_BG.gameObject.SetActive ( false );
			
		} else if (mID == 51) {
			Spr_Icon.sprite = GetSprite (Icon_Atlas, "icon_star_light");
			// Scaled to show 72 units square whatever the source size.
			Spr_Icon.transform.localScale = new Vector3 (72.0f / Spr_Icon.sprite.rect.width, 72.0f / Spr_Icon.sprite.rect.height, 1.0f); 
			
		} else if(GameMainManager.GetIDType(mID) == GameMainManager.SALE_TYPE_WEAPON) {
			Spr_Icon.sprite = GetSprite (Icon_Atlas, "icon_weapon_"+mID);
			Spr_Icon.transform.localScale = new Vector3 (0.55f, 0.55f, 1.0f);
			
		} else if(GameMainManager.GetIDType(mID) == GameMainManager.SALE_TYPE_ITEM)
		{
			Spr_Icon.sprite = GetSprite (Icon_Atlas, "icon_item_"+mID);
			Spr_Icon.transform.localScale = new Vector3 (0.6f, 0.6f, 1.0f);
		}
	}
}
