/// <summary>
/// Prop kinds from Gold 1; None comes last at 13, not zero.
/// </summary>
public enum EPropType
{
	Gold = 1,
	Jewel,
	Oil,
	Weapon,
	Item,
	Skin,
	Pet,
	WeaponSlot,
	ItemSlot,
	Package,
	Lottery,
	Revive,
	None
}
