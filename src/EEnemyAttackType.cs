/// <summary>
/// Enemy attack styles; None is zero and the default value.
/// </summary>
public enum EEnemyAttackType
{
	None,
	MeleeAttack,
	RangeAttack,
	BoomAttack,
}
