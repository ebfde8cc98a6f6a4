/*
 * Drives a card's flip between front and back through its Animator and plays the upgrade effect. A
 * count field and the animator's isFront bool together decide which rotation CheckToRotate starts.
 * The Fx_Upgrade_Enable flag stays false while an upgrade effect is running.
 */
using UnityEngine;
using System.Collections;

public class CardInfoRefresher : CardManger
{
    public Animator btn_upgrade_animator;
    protected Animator anim;
    protected int count = 0;
    [System.NonSerialized]
    public bool CardIsUnlocked = false;

    public void SetCardId(int id) { CardID = id; }

    #region Fx Specialized
    private bool fx_upgrade_enable = true;
    public bool Fx_Upgrade_Enable { get { return fx_upgrade_enable; } }

    /// <summary>
    /// Parents a new effect under the FX_Camera object and converts the target's world position
    /// into that camera's local space, so the effect sits over the target.
    /// </summary>
    protected GameObject Create_Fx_Upgrade(Transform targetTran)
    {
        GameObject original = Resources.Load<GameObject>("FX/FX_Upgrade_Card");
        GameObject result = (GameObject)Instantiate(original);
        Transform fx_camera = GameObject.Find("FX_Camera").transform;
        result.transform.parent = fx_camera;
        result.transform.localScale = Vector3.one;
        Vector3 localPos = fx_camera.InverseTransformPoint(targetTran.position);
        result.transform.localPosition = localPos;

        return result;
    }
    #endregion
    public void PlayUpgradeFx()
    {
        StartCoroutine(PlayingUpgradeFx());
    }
    protected virtual void CreateFX() { }
    /// <summary>
    /// With a button animator, the effect starts 0.4 s after the button trigger. The flag then
    /// stays off for 0.8 s, so ItemCardBehavior and PetCardBehavior report false from
    /// FxUpgrade_Enable in that window.
    /// </summary>
    protected IEnumerator PlayingUpgradeFx()
    {
        float animLength = 0.8f;

        if (btn_upgrade_animator != null)
        {
            btn_upgrade_animator.SetTrigger("Upgrade_Trigger");
            
            yield return new WaitForSeconds(animLength * 0.5f);
        }
        
        CreateFX();
        SetEnableUpgradeFx(false);
        yield return new WaitForSeconds(animLength);
        SetEnableUpgradeFx(true);
    }
    protected void SetEnableUpgradeFx(bool isEnabled) { fx_upgrade_enable = isEnabled; }

    /// <summary>
    /// isFront is only written after a rotation finishes. A second call during a flip therefore
    /// finds count already changed and the old side still set, and starts nothing.
    /// </summary>
    public virtual void CheckToRotate()
    {
        if (!CardIsUnlocked) return;

        isFront = anim.GetBool("isFront");
        if (count == 0 && isFront)
        {
            StartCoroutine(ToBack());
            count = 1;
        }
        else if (count == 1 && !isFront)
        {
            StartCoroutine(ToFront());
            count = 0;
        }
    }
    protected IEnumerator ToBack()
    {
        anim.SetTrigger("RotateToBack_Trigger");

        // Waits for the length of layer 0's current state before flipping the isFront bool.
        float time = anim.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(time);
        anim.SetBool("isFront", false);
    }
    protected IEnumerator ToFront()
    {
        anim.SetTrigger("RotateToFront_Trigger");
        
        float time = anim.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(time);

        anim.SetBool("isFront", true);
    }

    protected virtual void RotateToBack()
    {
    }
    protected virtual void RotateToFront()
    {
    }

    protected bool isFront = true;
    /// <summary>
    /// Set the card to front immediately.
    /// </summary>
    public void SetToFront(bool front = true)
    {
        if (anim != null)
        {
            anim.SetBool("isFront", front);
        }
        // count must match the shown side so that the next CheckToRotate rotates the other way;
        // before OnEnable fills anim, only count is set.
        count = front ? 0 : 1;
    }

    private void OnEnable()
    {
        if (anim == null)
        {
            anim = GetComponent<Animator>();
            anim.SetBool("isFront", true);
        }
    }
    /// <summary>
    /// Locked cards keep their state. Unlocked ones are reset to the front, so the next flip starts
    /// with ToBack.
    /// </summary>
    private void OnDisable()
    {
        if (!CardIsUnlocked) return;

        if (anim != null)
        {
            anim.SetBool("isFront", true);
            anim.SetTrigger("Disable_Trigger");
        }
        count = 0;
        isFront = true;
    }

    #region Activities:
    public virtual void RefreshEquipState(bool hasEquipped) { }
    public virtual void RefreshNewState(bool isNew) { }
    public virtual void UnlockCard() { }
    public virtual void RefreshLevel(int level, int price, int priceType, bool upgradeMax, bool canUpgrade) { }
    public virtual void RefreshLevelInfos(object curLevelInfo, object nextLevelInfo) { }
    public virtual void RefreshEnableStates(bool upgradeMax, bool canUpgrade) { }
    public virtual void RefreshEnableToUnlock(bool canUnlock) { }
    #endregion // End of Activities Area.
}
