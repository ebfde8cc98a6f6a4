/// <summary>
/// Price kinds numbered from 1: Gold 1, Jewel 2, Oil 3, RMB 4.
/// </summary>
public enum EPriceType
{
	Gold = 1,
	Jewel,
	Oil,
	RMB,
}
