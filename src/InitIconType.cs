/// <summary>
/// Two icon init modes: WithSave is 0 and WithLaba is 1.
/// </summary>
public enum InitIconType
{
	WithSave,
	WithLaba
}
