/// <summary>
/// Slot kinds from 1: Weapon 1 and Item 2; zero is unnamed.
/// </summary>
public enum SlotType
{
	Weapon = 1,
	Item,
}
