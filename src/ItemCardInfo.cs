/*
 * Fills the back face of an item card with attack and life time for the current and next level,
 * plus a description. It also defines ItemCardInitParams, the snapshot of save and table rows that
 * both faces are built from. Child labels are found once by name in FindComponents before any text
 * is set.
 */
using UnityEngine;

public class ItemCardBackInfo : CardBackInfoMgr
{
    #region Level Related
    #region Current and Next:
    protected UILabel attack_value_current, attack_value_next;
    #endregion
    #endregion // End of Level Related Area.

    #region Other Info
    protected UILabel attack_tag;
    #region LifeTime
    protected UILabel life_time_current, life_time_next;
    protected UILabel life_time_tag;
    #endregion
    #region Description
    protected UILabel description_lab;
    #endregion
    #endregion // End of Constant Infos Area.

    protected ItemCardInitParams initor;
    #region Activities:
    /// <summary>
    /// Components are found before the constant texts are written, and both steps come before the
    /// level values are refreshed.
    /// </summary>
    public void InitCardInfos(ItemCardInitParams param)
    {
        initor = param;
        FindComponents();
        SetConstantInfos();
        RefreshCardInfos();
    }

    protected override void RefreshCardInfos()
    {
        base.RefreshCardInfos();

        RefreshLevel(initor.CurLevel);
        RefreshLevelInfos(initor.CurLevelInfo, initor.NextLevelInfo);
    }

    protected override void FindComponents()
    {
        base.FindComponents();

        #region Level:
        // These child names must match the prefab; a missing child makes FindChild return null and
        // the GetComponent call throw.
        Transform tran = info_tran.FindChild("1 Attack");
        attack_tag = tran.FindChild("attack_tag").GetComponent<UILabel>();
        attack_value_current = tran.FindChild("attack_value_current").GetComponent<UILabel>();
        attack_value_next = tran.FindChild("attack_value_next").GetComponent<UILabel>();
        #endregion
        #region Effect:
        tran = info_tran.FindChild("2 Life_Time");
        life_time_tag = tran.FindChild("life_time_tag").GetComponent<UILabel>();
        life_time_current = tran.FindChild("life_time_current").GetComponent<UILabel>();
        life_time_next = tran.FindChild("life_time_next").GetComponent<UILabel>();
        #endregion
        #region Description:
        tran = info_tran.FindChild("3 Description");
        description_lab = tran.FindChild("description_lab").GetComponent<UILabel>();
        #endregion
    }

    protected override void SetConstantInfos()
    {
        base.SetConstantInfos();
        
        SetName(initor.LevelOneInfo.Name);
        attack_tag.text = StringTable.GetTag(StringTag.Attack);
        life_time_tag.text = StringTable.GetTag(StringTag.LifeTime);
        // Name and description come from the level-one row, so they do not change with level.
        description_lab.text = StringTable.GetTag(StringTag.Description) + ": " + initor.LevelOneInfo.Description;
    }

    public void RefreshLevel(int level)
    {
        SetLevelValue(level, initor.LevelOneInfo.MaxLevel);
    }
    public void RefreshLevelInfos(StoreItem currentLevelInfo, StoreItem nextLevelInfo)
    {
        // Adding string.Empty turns the numbers into label text.
        attack_value_current.text = currentLevelInfo.Attack + string.Empty;
        life_time_current.text = currentLevelInfo.LifeTime + string.Empty;

        // A null next row blanks the next-level labels instead of throwing.
        if (nextLevelInfo != null)
        {
            attack_value_next.text = nextLevelInfo.Attack + string.Empty;
            life_time_next.text = nextLevelInfo.LifeTime + string.Empty;
        }
        else
        {
            attack_value_next.text = string.Empty;
            life_time_next.text = string.Empty;
        }
    }
    #endregion // End of Activities.
}

/// <summary>
/// ItemCardBehavior builds this at init. CurLevelInfo is the saved level's row, NextLevelInfo is
/// the row one level up, and LevelOneInfo supplies the name, maximum level and unlock price.
/// </summary>
public class ItemCardInitParams
{
    public int CurLevel;
    public bool IsUnlocked;
    public bool HasEquipped;

    public StoreItem LevelOneInfo;
    public StoreItem CurLevelInfo;
    public StoreItem NextLevelInfo;
}
