/// <summary>
/// Hit effect types of BulletEffectLogic: 1 hit spark, 2 hit blood, 3 death blood.
/// </summary>
public class EEffectIDType
{
	public const int MagicSparkLine = 2;
	public const int BoneBlast = 3;
}
