using UnityEngine;

public class CItem
{
    public int    mID;
    public int    mLevel;                 //item level
    
    public int    mSelectTarget;          //item select target, 1 == Player, 2 == Ground, 3 == Ground Point
    public float  mTargetArg;             //select arg
    
    public float  mLifeTime;              //item life time 
    public float  mRecoveryCD;            //cd time from item begin boom
    public float  mCDTime;                //cd time from item config
    
    public int    mAttack;                //item can given attack
    
    public int    mSpeicalEffect;         //some special effect 
    public float  mEffectTime;
    public float  mEffectRate;
    public float  mEffectArg;
    
    public int    mCanBoom;               //item effect can booming
    
    public int mReleaseType; //0 == no target 1= the target 2= circle 3= bomb
    
    public bool CanBoom
    {
        get
        {
            return mCanBoom == 0 ? false : true;
        }
    }
    public EItemReleaseType ReleaseType
    {
        get
        {
            return (EItemReleaseType)mReleaseType;
        }
    }
}
