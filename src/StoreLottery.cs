/*
 * StoreLotteryData is one prize slot, found by Type and Num, with a replacement object and twelve
 * chance columns. StoreLotteryInfo holds a lottery type's price, refresh cost and free-use counts.
 */
using System;

public class StoreLotteryData
{
    public int Type;
    public int Num;
    public int Object_ID;
    public int Amount;
    public int Use_Replace_Now;
    public int IsOnceItem;
    public int Replace_ID;
    public int Replace_Amount;
    public float Chance_0;
    public float Chance_1;
    public float Chance_2;
    public float Chance_3;
    public float Chance_4;
    public float Chance_5;
    public float Chance_6;
    public float Chance_7;
    public float Chance_8;
    public float Chance_9;
    public float Chance_10;
    public float Chance_11;

    public string Name
    {
        // Text is not stored here. Each read asks the lottery description table for the column
        // named by the string, keyed by Type and Num.
        get { return StoreTableManager.GetLotteryObjDes(Type, Num, "Name"); }
    }
    public string Object_Icon_Name
    {
        get { return StoreTableManager.GetLotteryObjDes(Type, Num, "Object_Icon_Name"); }
    }
    public string Replace_Object_Icon_Name
    {
        get { return StoreTableManager.GetLotteryObjDes(Type, Num, "Replace_Object_Icon_Name"); }
    }
}

public class StoreLotteryInfo
{
    public int Type;
    public int Price;
    public int Price_Type;
    public int Free_Times;
    public int Refresh_Price;
    public int Refresh_Price_Type;
    public int Free_Chance_Row;
    public int Max_Chance_Row;
}
