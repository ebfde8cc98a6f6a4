/*
 * Shared helpers for card info panels: they fill a row of level sprites and a row of quality stars
 * from a count. Empty virtual steps (find components, set constant and changeable infos, name,
 * level, refresh) are declared here for subclasses to fill in.
 */
using UnityEngine;

public class CardInfoMgr : CardManger
{
    public enum CardDirection
    {
        Front,
        Back
    }

    #region Constant Infos:
    #region Level:
    protected Vector3 LevelPos_5 = new Vector3(-30f, 100f, 0f);
    protected Vector3 LevelPos_8 = new Vector3(-60f, 100f, 0f);
    #endregion
    #endregion // End of Constant Infos Area.

    #region Utils:
    /// <summary>
    /// Clamps level to 0..sprites.Length, then gives lit icons to slots up to level and background
    /// icons up to maxLevel, and hides the rest; e.g. 8 sprites, level 3 and maxLevel 5 give
    /// icon_level_1 to 3, two bg slots and three hidden sprites.
    /// </summary>
    protected void SetLevel(UISprite[] sprites, int level, int maxLevel = 5)
    {
        if (sprites == null)
        {
            Debug.LogError("You should init the level_sprites to set level.");
            return;
        }

        // An empty array with the default maxLevel of 5 throws here instead of only logging.
        if (maxLevel > sprites.Length)
        {
            throw new UnityException("The 'maxLevel' is out of range.");
        }

        if (level < 0)
        {
            level = 0;
        }
        else
        {
            if (level > sprites.Length) level = sprites.Length;
        }

        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].enabled = true;
            if (i + 1 <= level)
            {
                sprites[i].spriteName = "icon_level_" + (i + 1);
            }
            else
            {
                if (i + 1 <= maxLevel)
                {
                    sprites[i].spriteName = "icon_level_bg";
                }
                else
                {
                    sprites[i].enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// A null or empty array only logs. Otherwise starCount is clamped and every star is set light
    /// or dark, with none hidden; e.g. 5 stars and a count of 2 give two light and three dark.
    /// </summary>
    protected void SetQuality(UISprite[] quality_stars, int starCount)
    {
        if (quality_stars == null || quality_stars.Length == 0)
        {
            Debug.LogError("You should init the quality_stars to set quality.");
            return;
        }

        if (starCount < 0)
        {
            starCount = 0;
        }
        else
        {
            if (starCount > quality_stars.Length) starCount = quality_stars.Length;
        }

        for (int i = 0; i < quality_stars.Length; i++)
        {
            if (i + 1 <= starCount)
            {
                quality_stars[i].spriteName = "icon_star_light";
            }
            else
            {
                quality_stars[i].spriteName = "icon_star_dark";
            }
        }
    }
    #endregion // End of Utils Area.

    protected virtual void FindComponents() { }

    protected virtual void SetConstantInfos()
    {
    }

    protected virtual void SetChangableInfos()
    {
    }

    protected virtual void SetName(string name) { }

    protected virtual void SetLevelValue(float value) { }
    protected virtual void SetLevelValue(int level, int maxLevel) { }

    protected virtual void RefreshCardInfos() { }
}
