/// <summary>
/// Dialog kinds numbered from zero, Win 0 through BuyBomb 4.
/// </summary>
public enum DialogType
{
	Win,
	Lose,
	Revive,
	Unlock,
	BuyBomb,
}
