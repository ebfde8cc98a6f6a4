/*
 * Tracks the skill energy meter on HP_Panel and fills it over time toward a fixed 2000. The
 * meter's display, its full-state effects and its release all hang off this state. The ship's
 * charge time sets how much energy is added per second. Update adds that rate each frame while the
 * meter is running. When energy reaches full, a coroutine plays an effect and shows a tip.
 * CheckToReleaseEnergy fires the skill only when energy is full and the player can use an item,
 * then resets energy to zero.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class GameUIEnergyManager : MonoBehaviour {

    /// <summary>
    /// The energy cap. The bar and the label are both measured against it.
    /// </summary>
    private const float FullEnergy = 2000f;

    /// <summary>
    /// If this is false, ShowFullTip never creates the tip object.
    /// </summary>
    [System.NonSerialized]
    public bool CreateFullTipFinger = true;

    UIProgressBar energyBar;
    UILabel energy_lab;

    Transform sprite_bg_tran;

    bool canChargeEnergy = false;
    bool hasInited = false;
    float currentEnergy = 0;

    float TotalTime = 30f;
    float startTime;

    enum CollectEnergyType
    {
        ByTime = 1,
        ByTotalHP = 2,
    }

    /// <summary>
    /// SetCurShip always sets ByTime. AddEnergyByHP only adds energy under ByTotalHP.
    /// </summary>
    CollectEnergyType collectType = CollectEnergyType.ByTime;

    float energyPerSecond = 0;
    bool hasStart = false;

    GameObject fx_anim_obj;
    SpriteAnimation anim_comp;
    GameObject full_tip;

    #region Init

    // Static singleton property
    static GameUIEnergyManager _instance = null;
    /// <summary>
    /// Shares the HP_Panel object with GameUIHpManager.
    /// </summary>
    public static GameUIEnergyManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("HP_Panel").GetComponent<GameUIEnergyManager>();
            }
            return _instance;
        }
    }
    
    void Awake()
    {
        this.InitEnergy();
        // ResetEnergy inside InitEnergy sets hasStart to true. Pausing after it means charging
        // waits for Resume.
        this.Pause();
    }

    void SetCurShip(int id)
    {
        int level = Saver.Instance.GetSkinSave(id).Level;
        StoreSkin ship = StoreTableManager.GetSkinInfo(id, level);

        this.collectType = CollectEnergyType.ByTime;
        this.TotalTime = ship.ChargeTime;
        if (TotalTime <= 0)
        {
            this.canChargeEnergy = true;
            this.energyPerSecond = 0;
        }
        else
        {
            this.canChargeEnergy = true;
            // For example, a 30 second charge time gives 2000 / 30, about 66.7 energy per second.
            // A charge time of zero or less gives a rate of 0, so Update adds nothing.
            this.energyPerSecond = FullEnergy / Mathf.Max(1, this.TotalTime);
        }
    }

    /// <summary>
    /// Init the component and variable
    /// </summary>
    void InitEnergy()
    {
        if (!hasInited)
        {
            this.SetCurShip(Saver.Instance.GetSelectedSkinID());
            energyBar = transform.FindChild("Energy_Progress").GetComponent<UIProgressBar>();
            energy_lab = energyBar.transform.FindChild("energy_label").GetComponent<UILabel>();
            sprite_bg_tran = this.transform.FindChild("sprite_bg");
            ResetEnergy();
            this.hasInited = true;
        }
    }

    /// <summary>
    /// Refresh the display of energy
    /// </summary>
    /// <param name="cur"></param>
    void RefreshEnergyUI(float cur)
    {
        // For example, 500 energy gives a bar value of 0.25 and the label "500/2000".
        this.energyBar.value = cur / Mathf.Max(1, FullEnergy);

        this.energy_lab.text = (int)cur + "/" + Mathf.Max(1, FullEnergy);
    }

    /// <summary>
    /// Reset energy to the zero
    /// </summary>
    public void ResetEnergy()
    {
        currentEnergy = 0;
        this.startTime = Time.time;
        this.hasStart = true;

        RefreshEnergyUI(currentEnergy);

        if (anim_comp != null)
        {
            anim_comp.StopAll();
        }
        if (fx_anim_obj != null)
        {
            this.fx_anim_obj.SetActive(false);
        }

        HideFullTip();
    }

    /// <summary>
    /// The tip is built from a prefab on first use and parented under this object. Later calls only
    /// reactivate it.
    /// </summary>
    public void ShowFullTip()
    {
        if (this.full_tip == null)
        {
            if (!CreateFullTipFinger)
            {
                return;
            }
            GameObject prefab = Resources.Load<GameObject>("FX/FX_Full_Tip");
            full_tip = Instantiate(prefab) as GameObject;
            full_tip.transform.parent = this.transform;
            full_tip.transform.localPosition = new Vector3(-30, -50, -20);
            full_tip.transform.localScale = Vector3.one;
        }
        else
        {
            full_tip.SetActive(true);
        }
    }
    public void HideFullTip()
    {
        if (this.full_tip != null)
        {
            full_tip.SetActive(false);
        }
    }

    #endregion

    #region Energy FX logic

    void SetToEnergyFullState()
    {
        StartCoroutine(PlayCdFxAnim());
    }

    /// <summary>
    /// The effect object is created once under sprite_bg. Both clips are loaded together the first
    /// time the spring clip is missing.
    /// </summary>
    IEnumerator PlayCdFxAnim()
    {
        if (this.fx_anim_obj == null)
        {
            // Create or show
            GameObject prefab = Resources.Load<GameObject>("FX/FX_CD_Anim");
            fx_anim_obj = Instantiate(prefab) as GameObject;
            fx_anim_obj.transform.parent = sprite_bg_tran;
            fx_anim_obj.transform.localPosition = new Vector3(0, 0, -10);
            fx_anim_obj.transform.localScale = new Vector3(1, 1, 1);
        }

        fx_anim_obj.SetActive(true);

        this.anim_comp = fx_anim_obj.GetComponent<SpriteAnimation>();

        string skill_spring_clip = "cd_skill_spring";
        string skill_full_clip = "cd_skill_full";
        if (this.anim_comp[skill_spring_clip] == null)
        {
            SpriteAnimationClip clip1 = Resources.Load<SpriteAnimationClip>("FX/Animations/CD/" + skill_spring_clip);
            this.anim_comp.AddClip(clip1, skill_spring_clip);

            SpriteAnimationClip clip2 = Resources.Load<SpriteAnimationClip>("FX/Animations/CD/" + skill_full_clip);
            this.anim_comp.AddClip(clip2, skill_full_clip);
        }

        anim_comp.Play(skill_spring_clip);
        // Waits out the spring clip, then checks energy again. If energy was reset during the
        // wait, the full clip and the tip are skipped.
        yield return new WaitForSeconds(anim_comp[skill_spring_clip].length);

        if (EnergyIsFull())
        {
            anim_comp.Play(skill_full_clip);
            ShowFullTip();
        }

        yield break;
    }

    #endregion

    #region Add / Dec / Clear

    public void AddEnergyByHP(int amount)
    {
        if (amount == 0) { return; }

        if (this.collectType == CollectEnergyType.ByTotalHP)
        {
            if (this.canChargeEnergy)
            {
                AddEnergy(amount);
            }
        }
    }

    public void AddEnergyByTime(float amount)
    {
        if (amount == 0) { return;}

        if (this.collectType == CollectEnergyType.ByTime)
        {
            if (this.canChargeEnergy)
            {
                AddEnergy(amount);
            }
        }
    }


    /// <summary>
    /// DONT call this method directly! call the above two methods!
    /// </summary>
    /// <param name="amount"></param>
    void AddEnergy(float amount)
    {
        // Adding energy before Awake still initializes the meter first.
        if (!hasInited) 
        {
            InitEnergy();
        }

        if (amount <= 0) 
        {
            return; 
        }
        
        // if the energy is full,can not add energy
        if (this.EnergyIsFull())
        {
            return;
        }

        currentEnergy += amount;

        // The clamp lands an overshoot exactly on the cap. For example, 1990 + 20 becomes 2000.
        currentEnergy = Mathf.Clamp(currentEnergy, 0, FullEnergy);
        RefreshEnergyUI(currentEnergy);

        if (this.EnergyIsFull())
        {
            SetToEnergyFullState();
        }
    }

    /// <summary>
    /// Pause the process
    /// </summary>
    public void Pause()
    {
        this.hasStart = false;
    }

    /// <summary>
    /// Resume the process
    /// </summary>
    public void Resume()
    {
        this.startTime = Time.time;
        this.hasStart = true;
    }

    void Update()
    {
        if (this.collectType == CollectEnergyType.ByTime)
        {
            if (this.hasStart)
            {
                // The amount is rate times frame time. For example, 66.7 at 0.0167 seconds is
                // about 1.1 per frame.
                AddEnergyByTime(this.energyPerSecond * Time.deltaTime);
            }
        }
    }

    #endregion

    #region Release logic

    bool EnergyIsFull()
    {
        return currentEnergy >= FullEnergy;
    }

    bool CanReleaseNow()
    {
        bool canUseSkill = GameMainManager.Instance.mPlayerLogic.CanUseItem();
        return EnergyIsFull() && canUseSkill;
    }

    public void CheckToReleaseEnergy()
    {
        if (CanReleaseNow())
        {
            ReleaseEnergy();
        }
    }

    /// <summary>
    /// Triggers the skill, then zeroes the meter, which also restarts charging.
    /// </summary>
    void ReleaseEnergy()
    {
        GameMainManager.Instance.OnUseSkill();
        ResetEnergy();
    }

    #endregion
}
