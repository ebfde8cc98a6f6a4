/// <summary>
/// Store entry for a pet. Upgrade and unlock prices are stored. Text is looked up under "Pet_" plus
/// ID, and Attack comes from the pet data table for the current ID and Level.
/// </summary>
public class StorePet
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
        get { return GoodsDescription.GetName("Pet_" + this.ID); }
    }
    public string Description
    {
        get { return GoodsDescription.GetDescription("Pet_" + this.ID); }
    }
    public string UnlockCondition
    {
        get { return GoodsDescription.GetUnlockCondition("Pet_" + this.ID); }
    }

    public int Attack
    {
        get
        {
            // Recomputed on every read, so it follows Level changes.
            return TableManager.GetPetData(this.ID, this.Level).mAttack;
        }
    }
}
