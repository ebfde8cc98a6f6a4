/*
 * Fills the back (upgrade) face of a skin card with its name, level, the HP and defense values for
 * the current and next level, and a description line. InitCardInfos stores the parameters, binds
 * the labels, writes the text that never changes and then the level-dependent values. The owning
 * refresher calls RefreshLevel and RefreshLevelInfos again after each upgrade.
 */
using UnityEngine;

public class SkinCardBackInfo : CardBackInfoMgr
{
	protected UILabel hp_value_current;

	protected UILabel hp_value_next;

	protected UILabel hp_tag;

	protected UILabel defense_value_current;

	protected UILabel defense_value_next;

	protected UILabel defense_tag;

	protected UILabel description_lab;

	protected SkinCardInitParams initor;

	public void InitCardInfos(SkinCardInitParams param)
	{
		// Stored first because every following step reads it.
		this.initor = param;
		this.FindComponents();
		this.SetConstantInfos();
		this.RefreshCardInfos();
	}

	protected override void RefreshCardInfos()
	{
		base.RefreshCardInfos();
		this.RefreshLevel(this.initor.CurLevel);
		this.RefreshLevelInfos(this.initor.CurLevelInfo, this.initor.NextLevelInfo);
	}

	protected override void FindComponents()
	{
		base.FindComponents();
		// Expects children named "1 HP", "2 Defense" and "3 Description" under info_tran, each
		// holding the labels looked up below.
		Transform hpTran = this.info_tran.FindChild("1 HP");
		this.hp_tag = hpTran.FindChild("hp_tag").GetComponent<UILabel>();
		this.hp_value_current = hpTran.FindChild("hp_value_current").GetComponent<UILabel>();
		this.hp_value_next = hpTran.FindChild("hp_value_next").GetComponent<UILabel>();
		Transform defenseTran = this.info_tran.FindChild("2 Defense");
		this.defense_tag = defenseTran.FindChild("defense_tag").GetComponent<UILabel>();
		this.defense_value_current = defenseTran.FindChild("defense_value_current").GetComponent<UILabel>();
		this.defense_value_next = defenseTran.FindChild("defense_value_next").GetComponent<UILabel>();
		Transform descriptionTran = this.info_tran.FindChild("3 Description");
		this.description_lab = descriptionTran.FindChild("description_lab").GetComponent<UILabel>();
	}

	protected override void SetConstantInfos()
	{
		base.SetConstantInfos();
		base.SetName(this.initor.LevelOneInfo.Name);
		this.hp_tag.text = StringTable.GetTag(StringTag.HP);
		this.defense_tag.text = StringTable.GetTag(StringTag.Defense);
		// Shows the localized tag, a colon and the level-one description.
		this.description_lab.text = StringTable.GetTag(StringTag.Description) + ": " + this.initor.LevelOneInfo.Description;
	}

	public void RefreshLevel(int level)
	{
		// The level cap always comes from the level-one row, not the current one.
		base.SetLevelValue(level, this.initor.LevelOneInfo.MaxLevel);
	}

	public void RefreshLevelInfos(StoreSkin currentLevelInfo, StoreSkin nextLevelInfo)
	{
		this.hp_value_current.text = currentLevelInfo.HP + string.Empty;
		this.defense_value_current.text = currentLevelInfo.Defense + string.Empty;
		// When there is no next level, the next-value labels are emptied so earlier numbers do not
		// stay on screen.
		if (nextLevelInfo != null)
		{
			this.hp_value_next.text = nextLevelInfo.HP + string.Empty;
			this.defense_value_next.text = nextLevelInfo.Defense + string.Empty;
		}
		else
		{
			this.hp_value_next.text = string.Empty;
			this.defense_value_next.text = string.Empty;
		}
	}
}
