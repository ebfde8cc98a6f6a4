/// <summary>
/// Store package kinds numbered from 1, New_Player 1 to First_Charge 4.
/// </summary>
public enum StorePackageType
{
	New_Player = 1,
	Time_Limit,
	Benefit_Package,
	First_Charge
}
