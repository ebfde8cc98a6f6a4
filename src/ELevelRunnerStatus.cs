/// <summary>
/// Level runner states; PreEnd is 6, numbered after End 5.
/// </summary>
public enum ELevelRunnerStatus
{
	Idle,
	Playing,
	Pause,
	PauseWaitNext,
	PauseWaitTime,
	End,
	PreEnd,
}
