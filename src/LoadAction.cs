/// <summary>
/// Parameterless void callback, the same shape as EventCallBack.
/// </summary>
public delegate void LoadAction();
