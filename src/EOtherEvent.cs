/// <summary>
/// Int-backed enum with one member, FUS2WeaponIn07, equal to zero.
/// </summary>
public enum EOtherEvent : int
{
	FUS2WeaponIn07
}
