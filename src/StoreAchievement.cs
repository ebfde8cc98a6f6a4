/*
 * Achievement table row whose numeric fields are stored directly, while name and description text
 * are looked up by ID on every read.
 */
using System;

public class StoreAchievement
{
    public int ID;
    public int Type;
    public int EnemyID;
    public int ItemID;
    public int TargetAmount;
    public int BonusAmount;
    public int BonusType;

    public string Name
    {
        get { return AchievementDescription.GetName(this.ID); }
    }
    public string Description
    {
        get { return AchievementDescription.GetDescription(this.ID); }
    }
}
