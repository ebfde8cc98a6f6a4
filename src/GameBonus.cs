/*
 * Looks up a stage's gold reward, credits it to the player's gold at once if positive, and keeps
 * the amount for one later reader.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.Xml.XPath;

public class GameBonus
{
    private static int stageBonus = 0;

    public static void SetStageBonus(int stageNum = 0)//用于设定路过通过关卡时增加的额外金币奖励
    {
        if(stageNum == 0)//0的情况下，直接获取当前关卡的奖励值
        {
            stageBonus = LevelInfosTable.GetGoldBonus(GlobalVar.CurStageNum);
        }
        else//不为0时，获取某一指定关卡奖励，这个用于地图里直接选择是否存档的时候
        {
            stageBonus = LevelInfosTable.GetGoldBonus(stageNum);
        }

        //最后判断是否真的有金币奖励
        if(stageBonus > 0)
        {
            Saver.Instance.AddWealth(WealthType.Gold, stageBonus, false);
        }
    }

    public static int GetStageBonus()
    {
        int value = stageBonus;
        // Resetting makes the read one-shot: a second call returns 0 until SetStageBonus runs
        // again.
        stageBonus = 0;
        return value;
    }
}
