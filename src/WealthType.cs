/// <summary>
/// Wealth kinds Gold 1, Jewel 2, Oil 3, the same numbers as in EPriceType.
/// </summary>
public enum WealthType
{
	Gold = 1,
	Jewel = 2,
	Oil = 3,
}
