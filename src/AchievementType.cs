/// <summary>
/// Achievement kinds numbered from 1, so zero matches no named member.
/// </summary>
public enum AchievementType
{
	KillEnemy = 1,
	EnemyAttack,
	UseItem,
	BuyJewel,
}
