/// <summary>
/// Prop ids numbered from zero, Package4Yuan 0 to LotteryFree 6.
/// </summary>
public enum EPropID
{
	Package4Yuan,
	Package10Yuan,
	PackageTimeLimit,
	PackageNewbie,
	LotteryRefresh,
	LotteryPay,
	LotteryFree,
}
