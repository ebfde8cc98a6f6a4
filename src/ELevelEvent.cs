/// <summary>
/// Level event kinds: Use207 0, Revive 1, EnterStore 2.
/// </summary>
public enum ELevelEvent
{
	Use207,
	Revive,
	EnterStore
}
