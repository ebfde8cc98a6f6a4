/// <summary>
/// Level script command kinds, Enemy 0 through Tutorial 3.
/// </summary>
public enum ELevelScriptCommand
{
	Enemy,
	Pause,
	Boss,
	Tutorial,
}
