/// <summary>
/// Skin special kinds MultipleGold 1 and MultipleGift 2; zero is unnamed.
/// </summary>
public enum ESkinSpecialType
{
	MultipleGold = 1,
	MultipleGift,
}
