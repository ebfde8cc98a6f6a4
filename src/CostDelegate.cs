/// <summary>
/// Callback signature taking a wealth kind and an integer price.
/// </summary>
public delegate void CostDelegate(WealthType wealthType, int price);
