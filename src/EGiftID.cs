/// <summary>
/// Gift ids: Gold 0 and Gem 1, while HP jumps to 51.
/// </summary>
public enum EGiftID
{
	Gold,
	Gem,
	HP = 51,
}
