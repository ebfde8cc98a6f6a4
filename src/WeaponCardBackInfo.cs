/*
 * Fills the back face of a weapon card with its name, level and bullet count, plus attack,
 * critical and wait-time values for the current and next level. InitCardInfos stores the
 * parameters, binds the labels, writes the constant tags and then the level-dependent values.
 * WeaponCardInfoRefresher calls RefreshLevel and RefreshLevelInfos again after each upgrade.
 */
using UnityEngine;

public class WeaponCardBackInfo : CardBackInfoMgr
{
	protected UILabel bullet_amount;

	protected UILabel attack_value_current;

	protected UILabel attack_value_next;

	protected UILabel attack_tag;

	protected UILabel critical_value_current;

	protected UILabel critical_value_next;

	protected UILabel critical_tag;

	protected UILabel wait_time_current;

	protected UILabel wait_time_next;

	protected UILabel wait_time_tag;

	protected WeaponCardInitParams initor;

	public void InitCardInfos(WeaponCardInitParams param)
	{
		this.initor = param;
		// The parameters must be stored before these steps because they all read initor, and the
		// labels must be bound before any text is written.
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
		// The bullet label sits under card_tran, while the stat rows "1 Attack", "2 Critical" and
		// "3 Wait_Time" sit under info_tran.
		Transform bulletTran = this.card_tran.FindChild("Bullet");
		this.bullet_amount = bulletTran.FindChild("Bullet_Amount").GetComponent<UILabel>();
		Transform attackTran = this.info_tran.FindChild("1 Attack");
		this.attack_tag = attackTran.FindChild("attack_tag").GetComponent<UILabel>();
		this.attack_value_current = attackTran.FindChild("attack_value_current").GetComponent<UILabel>();
		this.attack_value_next = attackTran.FindChild("attack_value_next").GetComponent<UILabel>();
		Transform criticalTran = this.info_tran.FindChild("2 Critical");
		this.critical_tag = criticalTran.FindChild("critical_tag").GetComponent<UILabel>();
		this.critical_value_current = criticalTran.FindChild("critical_value_current").GetComponent<UILabel>();
		this.critical_value_next = criticalTran.FindChild("critical_value_next").GetComponent<UILabel>();
		Transform waitTimeTran = this.info_tran.FindChild("3 Wait_Time");
		this.wait_time_tag = waitTimeTran.FindChild("wait_time_tag").GetComponent<UILabel>();
		this.wait_time_current = waitTimeTran.FindChild("wait_time_current").GetComponent<UILabel>();
		this.wait_time_next = waitTimeTran.FindChild("wait_time_next").GetComponent<UILabel>();
	}

	protected override void SetConstantInfos()
	{
		base.SetConstantInfos();
		base.SetName(this.initor.LevelOneInfo.Name);
		// Tags are localized through StringTable, while the values beside them change with each
		// level.
		this.attack_tag.text = StringTable.GetTag(StringTag.Attack);
		this.critical_tag.text = StringTable.GetTag(StringTag.Critical);
		this.wait_time_tag.text = StringTable.GetTag(StringTag.WaitTime);
	}

	private void SetBulletAmount(int current)
	{
		// Shows the current count over the maximum: 8 bullets with MaxBullet 12 displays as
		// "8/12".
		this.bullet_amount.text = string.Concat(new object[]
		{
			current,
			"/",
			this.initor.MaxBullet
		});
	}

	public void RefreshLevel(int level)
	{
		// The level cap always comes from the level-one row.
		base.SetLevelValue(level, this.initor.LevelOneInfo.MaxLevel);
	}

	public void RefreshLevelInfos(StoreWeapon currentLevelInfo, StoreWeapon nextLevelInfo)
	{
		// The bullet count shown is the current level's group size, set against the maximum
		// computed from the top-level row at init.
		this.SetBulletAmount(currentLevelInfo.BulletAmount_PerGroup);
		this.attack_value_current.text = currentLevelInfo.Attack + string.Empty;
		this.critical_value_current.text = currentLevelInfo.Critical + string.Empty;
		this.wait_time_current.text = currentLevelInfo.Wait_Time + string.Empty;
		// Without a next level, the next-value labels are blanked so earlier numbers do not
		// linger.
		if (nextLevelInfo != null)
		{
			this.attack_value_next.text = nextLevelInfo.Attack + string.Empty;
			this.critical_value_next.text = nextLevelInfo.Critical + string.Empty;
			this.wait_time_next.text = nextLevelInfo.Wait_Time + string.Empty;
		}
		else
		{
			this.attack_value_next.text = string.Empty;
			this.critical_value_next.text = string.Empty;
			this.wait_time_next.text = string.Empty;
		}
	}
}
