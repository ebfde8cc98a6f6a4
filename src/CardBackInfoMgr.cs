/*
 * Connects the back face of a card to its UI widgets and fills them in. FindComponents looks up
 * the card sprite, the name label, the level tag and the level bar sprites under the "_Card"
 * child, and keeps the "Information" transform for callers. The other overrides write text into
 * those widgets, and SetLevelValue hands the collected bar sprites to the base SetLevel.
 */
using UnityEngine;

public class CardBackInfoMgr : CardInfoMgr
{
    [System.NonSerialized]
    public Transform card_tran;

    [System.NonSerialized]
    public Transform info_tran;
	
	//card
	protected UISprite card_bg;
	
	//General Component
	protected UILabel c_name;
	protected Transform level_tran;
	protected UISprite[] level_sprites;
	protected UILabel level_tag;
	
	protected override void FindComponents()
	{
		base.FindComponents();
		
		card_tran = transform.FindChild("_Card");
		
		card_bg = card_tran.GetComponent<UISprite>();
		
		Transform card_com = card_bg.transform.FindChild("_General_Comp");
		c_name = card_com.FindChild("Name").GetComponent<UILabel>();
		level_tran = card_com.transform.FindChild("Level");
        level_tag = level_tran.FindChild("level_tag").GetComponent<UILabel>();
        
			Transform bar_tran = level_tran.FindChild("level_bar");
			// The array is sized from the bar's child count, and each child must be named
			// "level_1" through "level_N"; if a name is missing, FindChild returns null and the
			// GetComponent call throws.
			level_sprites = new UISprite[bar_tran.childCount];
			for(int i = 0; i < level_sprites.Length; i++)
			{
                level_sprites[i] = bar_tran.FindChild("level_" + (i + 1)).GetComponent<UISprite>();
			}
			
			info_tran = card_tran.FindChild("Information");
	}
	
	protected override void SetConstantInfos()
	{
		base.SetConstantInfos();
		
		level_tag.text = StringTable.GetTag(StringTag.Level);
	}
	
	protected override void SetName(string name)
	{
		c_name.text = name;
	}
	
	protected override void SetLevelValue(int level, int maxLevel = 5)
	{
		SetLevel(level_sprites, level, maxLevel);
	}
}
