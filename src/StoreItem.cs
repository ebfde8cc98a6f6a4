/// <summary>
/// Store entry for an item. Prices and limits are stored fields. Text comes from the description
/// table under the key "Item_" plus ID. Stats come from the item data table for the current ID and
/// Level.
/// </summary>
public class StoreItem
{
    public int ID;
    public int Level;
    public int MaxLevel;
    public int Limit_Type;
    public int Max_Taken;
    public int Quality;
    public int Upgrade_Price;
    public int Upgrade_Price_Type;

    public int Unlock_Stage;
    public int Force_Unlock_Price;
    public int Force_Unlock_Price_Type;

    public float CdTime
    {
        // Each read does a fresh table lookup, so changing Level changes the value returned.
        get { return TableManager.GetItemData(this.ID, this.Level).mRecoveryCD; }
    }

    public string Name
    {
        get { return GoodsDescription.GetName("Item_" + this.ID); }
    }
    public string Description
    {
        get { return GoodsDescription.GetDescription("Item_" + this.ID); }
    }
    public string UnlockCondition
    {
        get { return GoodsDescription.GetUnlockCondition("Item_" + this.ID); }
    }

    public int Attack
    {
        get
        {
            return TableManager.GetItemData(this.ID, this.Level).mAttack;
        }
    }

    public float LifeTime
    {
        get
        {
            return TableManager.GetItemData(this.ID, this.Level).mLifeTime;
        }
    }
}
