/// <summary>
/// Item release kinds; ThrowDown is 4, numbered after Other 3.
/// </summary>
public enum EItemReleaseType
{
	None,
	Throw,
	Fall,
	Other,
	ThrowDown,
}
