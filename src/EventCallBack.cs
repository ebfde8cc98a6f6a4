/// <summary>
/// Parameterless void callback, the same shape as DCheckMoney and LoadAction.
/// </summary>
public delegate void EventCallBack();
