/*
 * StorePackageInfo describes a purchasable package by Key and price. StoreBasePackage is one
 * content entry, an object and an amount, which the four empty subclasses reuse under distinct
 * type names.
 */
using System;

public class StorePackageInfo
{
    public string Key;
    public int Child_Type;
    public float Price;
    public int Limit_Time;
    public string Name;
}

public class StoreBasePackage
{
     public int Type;
     public int Num;
     public int ObjectID;
     public int ObjectAmount;
}

public class StoreBenefitPackage : StoreBasePackage
{

}

public class StoreFirstChargePackage : StoreBasePackage
{

}

public class StoreTimeLimitPackage : StoreBasePackage
{

}

public class StoreNewPlayerPackage : StoreBasePackage
{

}
