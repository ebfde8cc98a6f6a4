/*
 * Shows the gold collected during a level on the Cur_Gold object. AddGold raises a target total
 * and animates the label from the old total to the new one with iTween. The running total is kept
 * for GetTotalGold and is written to the save by SaveTotalGold. GetGoldIconPos exposes the icon's
 * world position, captured in Awake.
 */
using UnityEngine;

public class GameUIGoldManager : MonoBehaviour {

    UILabel gold_label;
    Vector3 gold_icon_pos;

    int totalGotGold = 0;
    int newGold = 0;

    // Static singleton property
    static GameUIGoldManager _instance = null;
    public static GameUIGoldManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Cur_Gold").GetComponent<GameUIGoldManager>();
            }
            return _instance;
        }
    }

    public int GetTotalGold()
    {
        return totalGotGold;
    }

    /// <summary>
    /// Save gold into local data file.Make sure the data has save.
    /// </summary>
    public void SaveTotalGold()
    {
        // A zero or negative total adds nothing to the save.
        if (totalGotGold > 0)
        {
            Saver.Instance.AddWealth(WealthType.Gold, totalGotGold);
        }
    }

    void Awake()
    {
        this.gold_icon_pos = this.transform.FindChild("gold_icon").position;
        this.gold_label = this.transform.FindChild("gold_amount").GetComponentInChildren<UILabel>();
        this.gold_label.text = string.Empty + totalGotGold;
    }

    public void AddGold(int amount=1)
    {
        // newGold holds the target total, not the amount added.
        newGold += amount;

        this.PlayItweenAnim();
    }

    public Vector3 GetGoldIconPos()
    {
        return gold_icon_pos;
    }

    private void PlayItweenAnim()
    {
        iTween.ValueTo(this.gameObject,
                   iTween.Hash("from", this.totalGotGold,
                               "to", this.newGold,
                               "time", 0.6f,
                               "onUpdate", "UpdateGoldDisplay"
                               )
                   );
        // Stored right after starting the tween, so the next AddGold animates from this target.
        totalGotGold = newGold;
    }

    /// <summary>
    /// Called by iTween each frame with the value between the old and new totals.
    /// </summary>
    void UpdateGoldDisplay(int gold)
    {
        this.gold_label.text = string.Empty + gold;
    }
}
