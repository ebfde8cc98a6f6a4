/// <summary>
/// Network return codes: Success is 0 and NoSceneServer is 101.
/// </summary>
public enum NetRetCode
{
	Success,
	NoSceneServer = 101
}
