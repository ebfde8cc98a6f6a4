/*
 * Fills the back face of a pet card with attack for the current and next level, a feature row and
 * a description. It also defines PetCardInitParams, the snapshot of save and table rows that the
 * faces are built from. Labels are found once by child name and then written from the stored
 * params.
 */
using UnityEngine;

public class PetCardBackInfo : CardBackInfoMgr
{
    #region Level Related
    #region Current and Next:
    protected UILabel attack_value_current, attack_value_next;
    #endregion
    #endregion // End of Level Related Area.

    #region Other Info
    protected UILabel attack_tag;
    #region Feature
    protected UILabel feature_value_current, feature_value_next;
    protected UILabel feature_tag;
    #endregion
    #region Description
    protected UILabel description_lab;
    #endregion
    #endregion // End of Constant Infos Area.

    protected PetCardInitParams initor;
    #region Activities:
    /// <summary>
    /// Components are found before the constant texts are written, and both steps come before the
    /// level values are refreshed.
    /// </summary>
    public void InitCardInfos(PetCardInitParams param)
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
        // Child names must match the prefab; a missing one makes FindChild return null and
        // GetComponent throw.
        Transform tran = info_tran.FindChild("1 Attack");
        attack_tag = tran.FindChild("attack_tag").GetComponent<UILabel>();
        attack_value_current = tran.FindChild("attack_value_current").GetComponent<UILabel>();
        attack_value_next = tran.FindChild("attack_value_next").GetComponent<UILabel>();
        #endregion
        #region Feature:
        tran = info_tran.FindChild("2 Feature");
        feature_tag = tran.FindChild("feature_tag").GetComponent<UILabel>();
        feature_value_current = tran.FindChild("feature_value_current").GetComponent<UILabel>();
        feature_value_next = tran.FindChild("feature_value_next").GetComponent<UILabel>();
        #endregion
        #region Description:
        tran = info_tran.FindChild("3 Description");
        description_lab = tran.FindChild("description_lab").GetComponent<UILabel>();
        #endregion
    }

    protected override void SetConstantInfos()
    {
        base.SetConstantInfos();

        // Name and description come from the level-one row and stay fixed across levels.
        SetName(initor.LevelOneInfo.Name);
        attack_tag.text = StringTable.GetTag(StringTag.Attack);
        feature_tag.text = StringTable.GetTag(StringTag.Feature);
        description_lab.text = StringTable.GetTag(StringTag.Description) + ": " + initor.LevelOneInfo.Description;
    }

    public void RefreshLevel(int level)
    {
        SetLevelValue(level, initor.LevelOneInfo.MaxLevel);
    }
    public void RefreshLevelInfos(StorePet currentLevelInfo, StorePet nextLevelInfo)
    {
        attack_value_current.text = currentLevelInfo.Attack + string.Empty;
        // The feature labels are cleared on each refresh, and only the attack numbers are written.
        feature_value_current.text = string.Empty;

        // A null next row blanks the next-level labels.
        if (nextLevelInfo != null)
        {
            attack_value_next.text = nextLevelInfo.Attack + string.Empty;
            feature_value_next.text = string.Empty;
        }
        else
        {
            attack_value_next.text = string.Empty;
            feature_value_next.text = string.Empty;
        }
    }
    #endregion // End of Activities.
}

/// <summary>
/// PetCardBehavior builds this at init. CurLevelInfo is the saved level's row, NextLevelInfo is the
/// row above, and LevelOneInfo holds the name, maximum level, unlock price and description.
/// </summary>
public class PetCardInitParams
{
    public int CurLevel;
    public bool IsUnlocked;
    public bool HasEquipped;

    public StorePet LevelOneInfo;
    public StorePet CurLevelInfo;
    public StorePet NextLevelInfo;
}
