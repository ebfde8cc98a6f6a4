/// <summary>
/// Auto-scale axis choice; All is zero and so the default.
/// </summary>
public enum EAutoScaleType
{
	All,
	Width,
	Height,
}
