/// <summary>
/// Item states numbered from Normal 0 to Dying 6.
/// </summary>
public enum EItemStatus
{
	Normal,
	Flying,
	Falling,
	Landing,
	Waiting,
	Effecting,
	Dying,
}
