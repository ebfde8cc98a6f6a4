/*
 * Drives the player character. StartInit loads skin stats and, in Normal or Pvp mode, the weapons,
 * then creates the buff manager. While the game is Playing, each Update reads mouse input to fire
 * the current weapon, advances every weapon's delay and reload timers, and ticks buffs. Incoming
 * hits go through Attacked, which applies melee reflection or ranged defense, refreshes the HP UI
 * and ends the game at zero. A dizzy buff blocks shooting, item use and weapon changes. mLookDir
 * is 1, 2 or 3; it names the attack animation and indexes the per-direction effect data.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class PlayerLogic : AttackerObject
{


    /// <summary>
    /// Replaced by the skin's HP in InitPlayer. HPPercent divides by it.
    /// </summary>
    private int mMaxHP = 100;

    private List<WeaponLogic> mWeaponLogicList = new List<WeaponLogic>();

    private WeaponLogic mCurrentWeapon;

    public PlayerAnimationControl mAnimationCtr = null;

    /// <summary>
    /// Subtracting 1 turns this into an index for the per-direction arrays in the weapon animation
    /// data.
    /// </summary>
    public int mLookDir = 2;

    public CSkin mPlayerData = null;

    public PlayerBufferManager mBufferManager = null;

    /// <summary>
    /// While this is true, UpdateCheckShoot returns at once, so held input is ignored.
    /// </summary>
    private bool mForceStopShoot = false;

    private bool mForceStopUseItem = false;

    private bool isInit = false;
    /// <summary>
    /// Set only on a frame where the button goes down and IsStartShootTouch is true. It is cleared
    /// when IsShootTouch is false or the button is released.
    /// </summary>
    private bool mIsShooting = false;
    private Vector3 mTouchPoint = new Vector3();

    public SpriteAnimation Effect_BulletStart = null;
    public SpriteAnimationControl Effect_BulletStartCtr = null;

    public GameObject Animation_Yun = null;

    private List<int> mShareWeaponID = new List<int>() { 101, 106, 107, 111 };

    public void ForceStopShoot()
    {
        mForceStopShoot = true;
    }
    public void ForceCancelStopShoot()
    {
        mForceStopShoot = false;
    }
    public void ForceStopUseItem()
    {
        mForceStopUseItem = true;
    }
    public void ForceCancelStopUseItem()
    {
        mForceStopUseItem = false;
    }

    public override void Attacked(float attack, EEnemyAttackType attackType = EEnemyAttackType.MeleeAttack,
        EnemyLogic enemy = null)
    {
        // A hit on a dead player changes nothing but still refreshes the UI.
        if (mHP > 0)
        {
            float realAttack = attack;
            if (attackType == EEnemyAttackType.MeleeAttack)
            {
                // Melee reflection: with mReturnAttack 0.2 and attack 30, 6 goes back to the
                // attacker. Any positive result below 1 is raised to 1. Defense does not reduce
                // melee damage.
                if (enemy != null && mPlayerData.mReturnAttack > 0)
                {
                    float returnAttack = mPlayerData.mReturnAttack * realAttack;
                    if (returnAttack < 1)
                        returnAttack = 1;
                    enemy.Attacked(Mathf.RoundToInt(returnAttack));
                }
            }
            else if (attackType == EEnemyAttackType.RangeAttack)
            {
                // Ranged damage subtracts defense with a floor of 1, so attack 8 against defense
                // 10 still deals 1.
                realAttack = realAttack - mPlayerData.mDefense;
                if (realAttack < 1)
                    realAttack = 1;
            }

            // The cast truncates, so 12.7 damage removes 12 HP.
            mHP -= (int)realAttack;

            if (mHP <= 0)
            {
                // Clamped to 0 so the HP display and percentage never go negative. The hit
                // animation and sound still play after Die.
                mHP = 0;
                Die();
            }
            PlayAttacked();
            SoundPlayManager.PlayHited();
        }
        UpdateUI();
    }

    private void Die()
    {
        GameMainManager.Instance.OnGameFailed();
    }

    void Start()
    {
    }

    public void StartInit()
    {
        // InitPlayer sets mCurrentWeapon through InitSelectWeapon, and PlayIdle needs it. The buff
        // manager is created last; Update uses it once any weapon is equipped.
        InitPlayer();

        if (mCurrentWeapon != null)
        {
            PlayIdle();
        }
        mBufferManager = new PlayerBufferManager(this);
    }

    public void InitSelectWeapon()
    {
        mWeaponLogicList.Clear();
        List<int> weapons = LevelDataCenter.Instance.mWeaponList;
        foreach (int weaponID in weapons)
        {
            // Each weapon's level comes from saved progress, and the first listed weapon starts
            // equipped.
            mWeaponLogicList.Add(new WeaponLogic(weaponID, Saver.Instance.GetWeaponSave(weaponID).Level));
        }
        if (mWeaponLogicList.Count > 0)
            mCurrentWeapon = mWeaponLogicList[0];
    }

    public void AddWeapon(int id, int level)
    {
        mWeaponLogicList.Add(new WeaponLogic(id, level));
        // Re-selects the first weapon in the list, not the one just added.
        if (mWeaponLogicList.Count > 0)
            mCurrentWeapon = mWeaponLogicList[0];
    }

    public void AddWeaponAnimation(int id)
    {
        mAnimationCtr.AddAnimation(301, id);
    }

    public void InitPlayer()
    {
        int skinID = LevelDataCenter.Instance.mSkinID;
        mPlayerData = TableManager.GetSkinData(skinID, Saver.Instance.GetSkinSave(skinID).Level);
        mMaxHP = mPlayerData.mHP;
        mHP = mMaxHP;
        // Only Normal and Pvp set up the animation controller and weapons. FirstPlay instead
        // raises max and current HP to 9999999.
        if (GameMainManager.Instance.mGameMode == EGameMode.Normal || GameMainManager.Instance.mGameMode == EGameMode.Pvp)
        {
            mAnimationCtr.InitWithID(301);
            InitSelectWeapon();
        }
        else if (GameMainManager.Instance.mGameMode == EGameMode.FirstPlay)
        {
            mMaxHP = 9999999;
            mHP = mMaxHP;
        }
        InitSpecial();
    }

    public void InitSpecial()
    {
        // Multiplies into the shared LevelDataCenter value rather than assigning it.
        if (mPlayerData.Special == ESkinSpecialType.MultipleGift)
        {
            LevelDataCenter.Instance.mGiftMultiple *= mPlayerData.mSpecialArg;
        }
        else if (mPlayerData.Special == ESkinSpecialType.MultipleGold)
        {
            LevelDataCenter.Instance.mGoldMultiple *= mPlayerData.mSpecialArg;
        }

    }

    public int LookDir
    {
        get
        {
            return mLookDir;
        }
    }

    public void PlayIdle()
    {
        mAnimationCtr.PlayAnimation(mCurrentWeapon.mWeaponData.mID + "_Idle");
        ChangeWeaponSprite();

        mLookDir = 2;
    }

    /// <summary>
    /// Indexed by weapon id modulo 100, so id 103 reads index 3, which is 0.55. A nonzero entry is
    /// the normalized time the current attack clip must pass before a new shot restarts it.
    /// </summary>
    float[] mWaitTimes = new float[]{
        0,0,0.55f,0.55f,
        0.38f,0.38f,0,0,
        0,0.6f,0,0};

    public void PlayAttack()
    {
        string aniName = mCurrentWeapon.mWeaponData.mID + "_Attack_" + LookDir.ToString();

        float waitTime = mWaitTimes[mCurrentWeapon.mWeaponData.mID %100];
        // If the wait is zero, or the current clip is past its wait fraction, the clip is
        // force-restarted; otherwise the plain Play call is used.
        if ((waitTime != 0 && mAnimationCtr.mAnimation[aniName].normalizedTime > waitTime) || waitTime == 0)
        {
            mAnimationCtr.ForcePlay(aniName);
        }
        else
        {
            mAnimationCtr.Play(aniName);
        }

        mAnimationCtr.SetMessage("PlayIdle");

    }
    public void PlayAttacked()
    {
        // A hit never interrupts an attack animation.
        if (mAnimationCtr.mPlayingAnimation.Contains("_Attack_"))
            return;
        mAnimationCtr.PlayAnimation(mCurrentWeapon.mWeaponData.mID + "_Attacked");
        mAnimationCtr.SetMessage("PlayIdle");
    }
    public void PlayShiftW()
    {
        ChangeWeaponSprite();
        mAnimationCtr.PlayAnimation(mCurrentWeapon.mWeaponData.mID + "_Shift");
        mAnimationCtr.SetMessage("PlayIdle");
        ChangeWeaponSprite();
    }
    public void PlayReload()
    {
        // Only the weapon matching GlobalVar.PersistentWeaponID plays a reload animation, and only
        // while idle.
        if (mCurrentWeapon.mWeaponData.mID == GlobalVar.PersistentWeaponID)
        {
            if (mAnimationCtr.mPlayingAnimation.Contains("_Idle"))
            {
                mAnimationCtr.PlayAnimation(mCurrentWeapon.mWeaponData.mID + "_Reload");
                mAnimationCtr.SetMessage("PlayIdle");
            }
        }
    }

    public void PlayWin()
    {
        // Clearing the queue and the pending message means no PlayIdle left over from an earlier
        // attack or hit follows the win animation.
        mAnimationCtr.mQueue.Clear();
        mAnimationCtr.ClearMessage();
        mAnimationCtr.PlayAnimation(mCurrentWeapon.mWeaponData.mID + "_Win");
    }

    public void ChangeWeaponSprite()
    {
        AvatarGroup avatar = Resources.Load("AnimationGroup/Avatar/Weapon_" + mCurrentWeapon.mWeaponData.mID.ToString(), typeof(AvatarGroup)) as AvatarGroup;
        DefensePirateTool.ChangeAvatar(mAnimationCtr.gameObject, avatar);
    }

    public float HPPercent
    {
        get
        {
            // Float division: 37 of 100 gives 0.37.
            return (float)mHP / mMaxHP;
        }
    }

    public override void UpdateUI()
    {
        GameUIHpManager.Instance.SetHP(mHP, mMaxHP);
        GameMainManager.Instance.SetBloodPercent(HPPercent);
    }

    public void ChangeWeapon(int weaponID)
    {
        foreach (WeaponLogic item in mWeaponLogicList)
        {
            if (item.mWeaponData.mID == weaponID)
            {
                mCurrentWeapon = item;
                // Restarts the shot delay for reload types 1 and 2, so this weapon cannot fire the
                // moment it is selected.
                if (weaponID == GlobalVar.PersistentWeaponID)
                    mCurrentWeapon.ResetShootDelay();
                PlayChangeWeapon();
                UpdateBulletUI();
                OOAudioPlayer.Instance.PlaySound("game/game_shift_weapon");
            }
        }
    }

    public void PlayChangeWeapon()
    {
        PlayShiftW();
    }

    void Init()
    {
        if (isInit)
            return;

        isInit = true;
        UpdateUI();
    }

    public int GetLookDir(Vector3 touchPoint)
    {
        int lookDir = 2;

        // Angle from the weapon's height above the animation root toward the touch point. An angle
        // above 25 gives 1, below -15 gives 3, and anything else gives 2; for example, 30 gives 1
        // and 0 gives 2.
        float angle = DirectionTo(touchPoint, mAnimationCtr.transform.localPosition + new Vector3(0, TableManager.GetWeaponAnimation(mCurrentWeapon.mWeaponData.mID).mWeaponHeight, 0));
        if (angle > 25)
        {
            lookDir = 1;
        }
        else if (angle < -15)
        {
            lookDir = 3;
        }
        return lookDir;
    }

    void Update()
    {
        Init();
        // Nothing runs until a weapon is equipped. That includes FirstPlay mode, which equips
        // none.
        if (mCurrentWeapon == null)
            return;

        if (GameMainManager.Instance.mGameStatus != EGameStatus.Playing)
            return;

        UpdateCheckShoot();

        UpdateWeapon();

        mBufferManager.UpdateBuffer();

    }

    public void UpdateWeapon()
    {
        foreach (WeaponLogic item in mWeaponLogicList)
        {

            item.Update();
        }
    }

    public void UpdateBulletUI()
    {
        if (GameUIBulletManager.Instance != null && mCurrentWeapon != null)
        {
            GameUIBulletManager.Instance.SetBullet(mCurrentWeapon.mBulletCount, mCurrentWeapon.mMaxBulletCount);
            GameUIWeaponManager.Instance.SetWeaponBullet(mCurrentWeapon.mWeaponData.mID, mCurrentWeapon.mBulletCount);
        }
    }

    public void UpdateWeaponUI()
    {
        foreach (WeaponLogic weapon in mWeaponLogicList)
        {
            GameUIWeaponManager.Instance.SetWeaponBullet(weapon.mWeaponData.mID, weapon.mBulletCount);
        }
    }

    public void UpdateCheckShoot()
    {
        if (mForceStopShoot)
            return;
        if (!mIsShooting)
        {
            if (Input.GetMouseButtonDown(0) && GameMainManager.Instance.IsStartShootTouch())
            {
                mIsShooting = true;
            }

        }

        if (!GameMainManager.Instance.IsShootTouch())
        {
            mIsShooting = false;
            StopBulletStartEffect();
        }

        // Firing needs the button held, no dizzy buff, no Reload animation playing, and a touch
        // point more than 50 units right of the player. Only a successful Shoot, which spends ammo
        // and starts the delay, updates aim, animation and bullet.
        if (CanShoot() &&
            Input.GetMouseButton(0) &&
            GameMainManager.Instance.mGameStatus == EGameStatus.Playing && !mAnimationCtr.mPlayingAnimation.Contains("Reload"))
        {
            mTouchPoint = GameMainManager.Instance.GetTouchPoint();
            if (mTouchPoint.x > transform.localPosition.x + 50 && mIsShooting)
            {
                if (mCurrentWeapon.Shoot())
                {
                    mLookDir = GetLookDir(mTouchPoint);
                    PlayAttack();
                    CreateBullet();
                }
            }
        }

        // Releasing the button ends the shot, so the next press must satisfy the start check
        // again.
        if (Input.GetMouseButtonUp(0))
        {
            mIsShooting = false;
            StopBulletStartEffect();
        }
    }

    public Vector3 GetShootFrom()
    {
        // Muzzle position in the player's parent space: the per-direction offset plus this
        // object's and the animation child's local positions.
        return TableManager.GetWeaponAnimation(mCurrentWeapon.mWeaponData.mID).mEffectStartP[mLookDir - 1] +
            transform.localPosition + mAnimationCtr.transform.localPosition;
    }

    public void CreateBullet()
    {
        PlayWeaponSound();
        GameMainManager.Instance.CreateBulletAtTouch(
            mCurrentWeapon.mWeaponData, GetShootFrom());
        PlayBulletStartEffect();
        UpdateBulletUI();
    }

    public void PlayWeaponSound()
    {
        SoundPlayManager.PlayWeapon(mCurrentWeapon.mWeaponData.mID);
    }

    public void Revive()
    {
        // Refills HP and every weapon's ammo, and clears item cooldowns.
        mHP = mMaxHP;
        ReloadAllWeapons();
        GameUIItemManager.Instance.ClearItemCd();
        UpdateUI();
    }

    void ReloadAllWeapons()
    {
        foreach (WeaponLogic weapon in mWeaponLogicList)
        {
            weapon.ForceReload();
        }
    }

    public bool CanShoot()
    {
        // Dizziness or a non-Playing status blocks shooting. CanUseItem also checks the item stop
        // flag; the shoot stop flag is checked only in UpdateCheckShoot.
        if (mBufferManager.ContainsBuffer(EPlayerBufferType.Dizing) ||
            GameMainManager.Instance.mGameStatus != EGameStatus.Playing)
            return false;
        return true;
    }

    public bool CanUseItem()
    {
        if (mForceStopUseItem || mBufferManager.ContainsBuffer(EPlayerBufferType.Dizing) ||
            GameMainManager.Instance.mGameStatus != EGameStatus.Playing)
            return false;
        return true;
    }

    public bool CanChangeWeapon()
    {
        if (mBufferManager.ContainsBuffer(EPlayerBufferType.Dizing) ||
            GameMainManager.Instance.mGameStatus != EGameStatus.Playing)
            return false;
        return true;
    }

    public void Dizzy(float dizTime = 4f)
    {
        // Each call adds a separate buff and does not extend or replace an earlier one, so
        // shooting stays blocked until the last one expires.
        mBufferManager.AddBuffer(new PlayerBufferDizzing(dizTime));
    }

    public void ClearAllBullet()
    {
        foreach (WeaponLogic weapon in mWeaponLogicList)
        {
            // The persistent weapon keeps its bullets.
            if (weapon.mWeaponData.mID != GlobalVar.PersistentWeaponID)
                weapon.ClearBullets();
        }
    }

    public void AddHP(float percent)
    {
        if (mHP <= 0)
            return;
        // percent is a fraction of the skin's base HP: 0.3 with base 100 at 50 HP gives 80, capped
        // at mMaxHP. Dead players are not healed.
        mHP = (int)Mathf.Min(mHP + percent * mPlayerData.mHP, mMaxHP);
        UpdateUI();
    }

    public bool IsHPFull()
    {
        return mHP == mMaxHP;
    }

    public void PlayBulletStartEffect()
    {
        if (mCurrentWeapon.mWeaponAnimation.mEffectStart != -1)
        {
            // When mEffectStart is -1 no muzzle clip plays, but the effect is still moved and
            // rotated.
            Effect_BulletStart.Play("gun fire_c" + mCurrentWeapon.mWeaponAnimation.mEffectStart.ToString() + "-fire_Clip");
        }
        Effect_BulletStart.transform.localPosition = mCurrentWeapon.mWeaponAnimation.mEffectStartP[mLookDir - 1];

        // An angle of -999 makes the effect point at the touch point instead of using a fixed
        // angle.
        if(mCurrentWeapon.mWeaponAnimation.mEffectStartAngle[mLookDir - 1] == -999)
        {
            Effect_BulletStart.transform.localEulerAngles = new Vector3(0, 0, 
                DirectionTo(mTouchPoint, mCurrentWeapon.mWeaponAnimation.mEffectStartP[mLookDir - 1] + mAnimationCtr.transform.localPosition));
        } else
        {
            Effect_BulletStart.transform.localEulerAngles = new Vector3(0, 0, mCurrentWeapon.mWeaponAnimation.mEffectStartAngle[mLookDir - 1]);
        }
    }

    public void UpdateFireEffect()
    {
    }

    public void StopBulletStartEffect()
    {
    }

}
