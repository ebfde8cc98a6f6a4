using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;

/// <summary>
/// 数据存储文件，一次性打包保存至文件
/// </summary>
[Serializable]
public class SWeapon
{
    public int ID;           //ID
    public bool IsUnlocked;     //解锁
    public int BulletAmount;    //当前子弹数
    public int Level;          //武器等级
    public int MagazineLevel;   //弹药等级
}

[Serializable]
public class SItem
{
    public int ID;              //ID
    public bool IsUnlocked;     //解锁
    public int Amount;          //装备数
    public int Level;          //道具等级
}

[Serializable]
public class SSkin
{
    public int ID;
    public bool IsUnlocked;     //解锁
    public int Level;           //等级
}

[Serializable]
public class SPet
{
    public int ID;
    public bool IsUnlocked;     //解锁
    public int Level;           //等级
}

[Serializable]
public class SAchieve
{
    public int ID;                      //ID
    public int FinishCount;             //完成次数
    public bool HasReceivedBonus;        //是否领奖
}

[Serializable]
public class SDailyReward
{
    public int LoginDays;                       //登录的天数
    public bool HasReceivedReward;              //是否领奖
}

[Serializable]
public class SLottery
{
    [Serializable]
    public struct TodayItem
    {
        public int Type;        //道具类型:(0:武器, 1:弹药加油, 2:道具, 3:物资)
        public int Num;         //数量/等级
    }


    //今日剩余免费次数
    public int Remain_Free_Times;

    //列表中的四项物品
    public List<TodayItem> Today_Items;

    //神秘物品的序号
    public int SpecialItemIndex;
}
