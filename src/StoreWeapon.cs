/// <summary>
/// Store entry for a weapon. Ammo layout, unlock prices and upgrade prices are stored fields. Text
/// is looked up under "Weapon_" plus ID. Reload wait, attack and critical come from the weapon data
/// table for the current ID and Level.
/// </summary>
public class StoreWeapon
{
    public int ID;
    public int Level;
    public int MaxLevel;
    public int Quality;
    public int MAX_BulletGroup;
    public int BulletAmount_PerGroup;
    public int Bullet_UI_Type;

    public int Unlock_Stage;
    public int Force_Unlock_Price;
    public int Force_Unlock_Price_Type;

    public int Upgrade_Price;
    public int Upgrade_Price_Type;

    //这一层的缩写信息统一从描述表中获得
    public string Name
    {
        get { return GoodsDescription.GetName("Weapon_" + this.ID); }
    }
    public string Description
    {
        get { return GoodsDescription.GetDescription("Weapon_" + this.ID); }
    }
    public string UnlockCondition
    {
        get { return GoodsDescription.GetUnlockCondition("Weapon_" + this.ID); }
    }
    public float Wait_Time
    {
        get
        {
            // Wait_Time returns the table's mReloadWait field, so the property name differs from
            // the source field.
            return TableManager.GetWeaponData(this.ID, this.Level).mReloadWait;
        }
    }
    public int Attack
    {
        get
        {
            return TableManager.GetWeaponData(this.ID, this.Level).mAttack;
        }
    }
    public float Critical
    {
        get
        {
            return TableManager.GetWeaponData(this.ID, this.Level).mCritical;
        }
    }
}
