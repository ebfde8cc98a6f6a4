/// <summary>
/// CAttack.mAttackAlgorithm: 1 shares the damage by distance to the hit point, 2 gives every target the full damage.
/// </summary>
public class EAttackAlgorithm
{
	public const int Fixed = 2;
}
