/// <summary>
/// Two attacker object kinds; Player is zero and so the default.
/// </summary>
public enum EAttackerObjectType
{
	Player,
	Stoper,
}
