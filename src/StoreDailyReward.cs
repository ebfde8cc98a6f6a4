/// <summary>
/// Data row for one daily reward: object, amount and icon name.
/// </summary>
public class StoreDailyReward
{
    public int ID;
    public int RewardObjectID;
    public int RewardAmount;
    public string IconName;
}
