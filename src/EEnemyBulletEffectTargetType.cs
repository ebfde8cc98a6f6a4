/// <summary>
/// Targets an enemy bullet's effect applies to.
/// </summary>
public class EEnemyBulletEffectTargetType
{
	public const EAttackerObjectType Player = EAttackerObjectType.Player;
}
