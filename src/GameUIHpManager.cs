/*
 * Shows player HP on the HP_Panel object as a bar and a "current/max" label. A filled foreClip
 * sprite is animated toward the bar value. SetHP sets the bar at once and starts an iTween that
 * moves the clip's fill from its previous amount to the new one.
 */
using UnityEngine;

public class GameUIHpManager : MonoBehaviour 
{
    UIProgressBar hpBar;
    UISprite foreClip;
    UILabel hp_lab;

    // Static singleton property
    static GameUIHpManager _instance = null;
    public static GameUIHpManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("HP_Panel").GetComponent<GameUIHpManager>();
            }
            return _instance;
        }
    }

	void Start () 
    {
        this.InitComponents();
	}

    void InitComponents()
    {
        // The bar starts full.
        this.hpBar = transform.FindChild("HP_Progress").GetComponent<UIProgressBar>();
        hpBar.value = 1;

        this.foreClip = hpBar.transform.FindChild("foreClip").GetComponent<UISprite>();
        foreClip.type = UISprite.Type.Filled;
        foreClip.fillDirection = UISprite.FillDirection.Horizontal;
        foreClip.fillAmount = this.hpBar.value;

        this.hp_lab = hpBar.transform.FindChild("hp_label").GetComponent<UILabel>();
    }

    public void SetHP(int current, int max)
    {
        // SetHP can arrive before Start, so the components are found on demand.
        if (this.hpBar == null)
        {
            this.InitComponents();
        }

        // For example, 30 of 120 gives 0.25. The divisor is at least 1, so a max of 0 does not
        // divide by zero.
        hpBar.value = current * 1f / Mathf.Max(1, max);
        this.hp_lab.text = current + "/" + max;

        PlayItweenAnim();
    }

    private void PlayItweenAnim()
    {
        float currentFrom = this.foreClip.fillAmount;
        iTween.ValueTo(this.gameObject,
                   iTween.Hash("from", currentFrom,
                               "to", this.hpBar.value,
                               "time", 0.6f,
                               "onUpdate", "UpdateClipDisplay"
                               )
                   );
        // The fill is set to the target at once. The tween's UpdateClipDisplay callbacks then
        // drive it from the earlier fill.
        this.foreClip.fillAmount = this.hpBar.value;
    }

    void UpdateClipDisplay(float value)
    {
        this.foreClip.fillAmount = value;
    }

}
