/// <summary>
/// Store entry for a skin. Prices and levels are stored. Text is looked up under "Skin_" plus ID.
/// HP, Defense and ChargeTime come from the skin data table for the current ID and Level.
/// </summary>
public class StoreSkin
{
    public int ID;
    public int Level;
    public int MaxLevel;
    public int Quality;
    public int Upgrade_Price;
    public int Upgrade_Price_Type;

    public int Unlock_Stage;
    public int Force_Unlock_Price;
    public int Force_Unlock_Price_Type;

    //这一层的缩写信息统一从描述表中获得
    public string Name
    {
        get { return GoodsDescription.GetName("Skin_" + this.ID); }
    }
    public string Description
    {
        get { return GoodsDescription.GetDescription("Skin_" + this.ID); }
    }
    public string UnlockCondition
    {
        get { return GoodsDescription.GetUnlockCondition("Skin_" + this.ID); }
    }

    public int HP
    {
        get
        {
            // Each stat getter repeats the lookup, so reading all three stats fetches the row
            // three times.
            return TableManager.GetSkinData(this.ID, this.Level).mHP;
        }
    }
    public int Defense
    {
        get
        {
            return TableManager.GetSkinData(this.ID, this.Level).mDefense;
        }
    }
    public float ChargeTime
    {
        get
        {
            return TableManager.GetSkinData(this.ID, this.Level).mChargeTime;
        }
    }
}
