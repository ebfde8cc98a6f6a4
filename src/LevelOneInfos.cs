/// <summary>
/// Plain data row of table fields, including unlock stage and forced-unlock price.
/// </summary>
public class LevelOneInfos
{
    public int ID;
    public string Name;
    public int MaxLevel;
    public int Quality;
    public int Unlock_Stage;
    public int Force_Unlock_Price;
    public int Force_Unlock_Price_Type;
    public string Description;
}
