/// <summary>
/// Player status effects: None is 0 and Dizing is 1.
/// </summary>
public enum EPlayerBufferType
{
	None,
	Dizing,
}
