/// <summary>
/// Attacker kinds; None is zero, so a default value reads as None.
/// </summary>
public enum EAttackerType
{
	None,
	Weapon,
	Item,
	Enemy,
}
