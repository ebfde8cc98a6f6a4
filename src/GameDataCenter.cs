/*
 * A lazily created singleton that gives scripts one place to query game data. Its two weapon
 * queries currently return the fixed values 1 and -1, whatever the weapon ID.
 */
using UnityEngine;

/// <summary>
/// 游戏数据管理中心，脚本统一由此访问
/// </summary>

public class GameDataCenter
{
    private static GameDataCenter mInstance;

    public static GameDataCenter Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameDataCenter();
                return mInstance;
            }
            return mInstance;
        }
    }

    #region 弹药策划

    /// <summary>
    /// 获取武器等级
    /// </summary>
    public int GetWeaopnLevel (int weaponID)
    {
        return 1;
    }

    public int GetRemainBullet (int weaponID)
    {
        return -1;
    }

    #endregion
}
