/// <summary>
/// Exchange row turning an origin value of one type into a target value.
/// </summary>
public class StoreExchanger
{
    public int ExchangeType;
    public int Level;
    public float OriginValue;
    public int OriginValueType;
    public int TargetValue;
    public int TargetValueType;
    public int Discount;
}
