/// <summary>
/// Int-backed game states, None 0 through Pause 4.
/// </summary>
public enum EGameStatus : int
{
	None,
	Playing,
	Lose,
	Win,
	Pause
}
