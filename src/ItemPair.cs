/// <summary>
/// Value type pairing an integer ID with an integer Amount.
/// </summary>
public struct ItemPair
{
	public int	ID;
	public int	Amount;
}
