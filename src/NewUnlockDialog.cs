/*
 * Shows the object just unlocked by the stage. On Start it fills the icon and name sprites from
 * the first id in the level's unlock list, plays an appear clip and queues an idle clip after it.
 * ShowWinDialog closes it: it stops the animation, plays the win sound, hands over to the
 * game-over win dialog and deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewUnlockDialog : MonoBehaviour {
    public SpriteAnimationControl mAnimation;

    public UIAtlas mIconAtlas;
    public UIAtlas mNameAtlas;

    void OnEnable()
    {
    }

    void Start () {
        SetInfos();
        mAnimation.Play("jiesuo_chuxian_Clip");
        mAnimation.PlayQueue("jiesuo_idle_Clip");
    }

    void FindComponents()
    {
    }

    void SetInfos()
    {
        // Stays 0 when the unlock list is null or empty, so the sprites are then set for id 0.
        int unlockedId = 0;

        List<int> ids = LevelDataCenter.Instance.mUnlockList;
        if (ids != null && ids.Count>0)
        {
            unlockedId = ids[0];
        }
        else
        {
            Debug.Log("This stage has no new objects unlocked...");
        }

        DefensePirateTool.ChangeAvatar(mAnimation.gameObject, "Icon", 
            mIconAtlas, GameMainManager.GetIconName(unlockedId));
        // The name sprite is looked up by the id's decimal text; for example, id 12 uses sprite
        // "12".
        DefensePirateTool.ChangeAvatar(mAnimation.gameObject, "Name",
            mNameAtlas, unlockedId.ToString());
    }

    private string getObjectDescription(int objId)
    {
        return "There is a new object unlocked, ID: " + objId;
    }

    public void ShowWinDialog()
    { 
        mAnimation.Stop();

        OOAudioPlayer.Instance.PlaySound("game/game_win");

        GameUIDialogManager.Instance.ShowDialog(DialogType.Win);

        gameObject.SetActive(false);
    }
}
