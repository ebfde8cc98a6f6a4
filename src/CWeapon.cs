using UnityEngine;

public class CWeapon
{
    public int mID;
    public string   mName;
    public int mLevel;
    public int mAttack;
    
    public int mAnimationType;
    public int mBullet;
    public float mCritical;
    public int mBulletSpeed;

    public float mReloadWait;           //hid time after shoot one group bullet
    public int mReloadFull { get { return StoreTableManager.GetWeaponInfo(mID, mLevel).BulletAmount_PerGroup; } }           //bullet number in a group
    public int mReloadCount;            //how many bullet group
    public int mReloadType;
    
    public float mShootRate;
    public int mShootType;
    public float mHurtRange;            
    public float mOffsetAngle;
    
    public int mEffectType; // 1 == slow , 2 == fzeeing , 3 love balloom , 4 == gravity
    public float mEffectTime;
    public float mEffectArg1;
    public float mEffectRate;
    
    public int mCanBoom; //0 == no, 1 == boom

    public int mBulletLogic;
	
    public bool CanBoom     //can weapon boom
    {
        get
        {
            return mCanBoom == 0 ? false : true;
        }
    }
};
