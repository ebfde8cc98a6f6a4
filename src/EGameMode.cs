/// <summary>
/// Int-backed game modes, Normal 0 through FirstPlay 3.
/// </summary>
public enum EGameMode : int
{
	Normal,
	Ship,
	Pvp,
	FirstPlay
}
