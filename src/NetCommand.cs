/// <summary>
/// Network command codes: 8001 to 8003, then SelectSceneServer 8101 to RequestID 8104.
/// </summary>
public enum NetCommand
{
	RegSceneServer = 8001,
	ClientOn,
	ClientOff,
	SelectSceneServer = 8101,
	GetSceneList,
	SceneServerOff,
	RequestID
}
