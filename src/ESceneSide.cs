/// <summary>
/// Enemy position mask bits used to select enemies (GameMainManager.GetRangeEnemys enemyGroup).
/// </summary>
public enum ESceneSide
{
	Right = 1,
	Left = 2,
	Both = 3,
}
