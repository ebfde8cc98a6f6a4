/// <summary>
/// Debuff codes of the weapon/item/enemy attack tables (mEffectType, mSpeicalEffect), numbered as EEnemyBufferType.
/// </summary>
public class EAttackEffectBufferType
{
	public const int Burning = 1;
	public const int Freezing = 2;
	public const int Stopping = 3;
	public const int Slowing = 4;
}
