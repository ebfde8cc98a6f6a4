/// <summary>
/// How the range to an enemy is measured (GameMainManager.Distance_X / Distance_Middle).
/// </summary>
public enum ECrossRangeSide
{
	Horizontal = 1,
	Vertical = 2,
	Both = 3,
}
