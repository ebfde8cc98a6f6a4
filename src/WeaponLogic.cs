/*
 * Tracks one weapon's ammo and timers. Shoot spends a bullet and starts the shot delay. Update
 * counts the delay and reload down only while the player can shoot. mReloadType sets the reload
 * rule: 1 adds mReloadCount per interval, 2 refills fully per interval, and 3 refills fully one
 * interval after running empty, with the reload animation. Each reload refreshes the UI through
 * the player.
 */
using UnityEngine;

public class WeaponLogic
{
    public CWeapon mWeaponData;

    /// <summary>
    /// 子弹数
    /// </summary>
    public int mBulletCount;

    /// <summary>
    /// 子弹最大
    /// </summary>
    public int mMaxBulletCount;

    public CWeaponAnimation mWeaponAnimation;

    private PlayerLogic mPlayer = null;

    public WeaponLogic() { }

    public WeaponLogic(int weaponID, int level)
    {
        mWeaponData = TableManager.GetWeaponData(weaponID, level);
        mWeaponAnimation = TableManager.GetWeaponAnimation(weaponID);
        mMaxBulletCount = mWeaponData.mReloadFull;

        Reload_Time = mWeaponData.mReloadWait;
        Shoot_Delay = mWeaponData.mShootRate;

        if (weaponID == GlobalVar.PersistentWeaponID)
        {
            mBulletCount = mMaxBulletCount;
        }
        else
        {
            mBulletCount = mMaxBulletCount;
        }
        // Read once here, and Update calls into it, so the player must be set before any weapon is
        // built.
        mPlayer = GameMainManager.Instance.mPlayerLogic;
    }

    public bool CanShoot
    {
        get
        {
            if (mBulletCount > 0 && mShootDelay <= 0)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Intervals configured from weapon data; mReloadTime and mShootDelay are the running
    /// countdowns.
    /// </summary>
    private float Reload_Time = 0;
    private float Shoot_Delay = 0;

    private float mReloadTime = 0;
    private float mShootDelay = 0;

    public bool Shoot()
    {

        if (CanShoot)
        {
            if (mBulletCount > 0) mBulletCount--;
            // For types 1 and 2, every shot restarts the reload countdown, so reloading only
            // progresses once firing stops.
            ResetReloadTime();
            mShootDelay = Shoot_Delay;
            return true;
        }
        return false;

    }

    private void ResetReloadTime()
    {
        if (mWeaponData.mReloadType == 1 || mWeaponData.mReloadType == 2)
        {
            mReloadTime = Reload_Time;

        }
        else if (mWeaponData.mReloadType == 3)
        {
        }
    }

    public void Update()
    {
        UpdateReload();
        if ((mPlayer.CanShoot()) && (mShootDelay > 0))
        {
            mShootDelay -= Time.deltaTime;
        }
    }

    public void UpdateReload()
    {
        if (mPlayer.CanShoot())
        {
            if (mWeaponData.mReloadType == 1 || mWeaponData.mReloadType == 2)
            {
                // Type 1 example with wait 2 and count 3: at 5 of 10 bullets, 2 s without shooting
                // gives 8, and 2 s more gives 10 after the cap.
                if (mBulletCount < mMaxBulletCount)
                {
                    mReloadTime -= Time.deltaTime;
                    if (mReloadTime <= 0)
                    {
                        mReloadTime = Reload_Time;
                        Reload();
                    }
                }
            }
            else if (mWeaponData.mReloadType == 3)
            {
                // Type 3 starts the countdown only when the weapon is empty and no countdown is
                // running.
                if (mBulletCount <= 0 && mReloadTime <= 0)
                {
                    mReloadTime = Reload_Time;
                }
                if (mReloadTime > 0)
                {
                    mReloadTime -= Time.deltaTime;
                    if (mReloadTime <= 0)
                    {
                        Reload();
                    }
                }
            }
        }
    }

    public void ResetShootDelay()
    {
        if (mWeaponData.mReloadType == 1 || mWeaponData.mReloadType == 2)
        {
            mShootDelay = Shoot_Delay;
        }
    }

    public void Reload()
    {
        if (mWeaponData.mReloadType == 1)
        {
            mBulletCount += mWeaponData.mReloadCount;
            mBulletCount = Mathf.Min(mBulletCount, mMaxBulletCount);
        }
        else if (mWeaponData.mReloadType == 2)
        {
            mBulletCount = mMaxBulletCount;
        }
        else if (mWeaponData.mReloadType == 3)
        {
            mBulletCount = mMaxBulletCount;
            mPlayer.PlayReload();
        }

        GameMainManager.Instance.mPlayerLogic.UpdateWeaponUI();
        GameMainManager.Instance.mPlayerLogic.UpdateBulletUI();
    }

    public void ForceReload()
    {
        // Unlike Reload, this fills every type at once and skips the reload animation.
        mReloadTime = Reload_Time;
        mBulletCount = mMaxBulletCount;
        GameMainManager.Instance.mPlayerLogic.UpdateWeaponUI();
        GameMainManager.Instance.mPlayerLogic.UpdateBulletUI();
    }

    public void ClearBullets()
    {
        mBulletCount = 0;
    }
}
