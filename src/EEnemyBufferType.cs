/// <summary>
/// Enemy status effects; None is 0, then Burning 1 through Slowing 4.
/// </summary>
public enum EEnemyBufferType
{
	None,
	Burning,
	Freezing,
	Stopping,
	Slowing,
}
