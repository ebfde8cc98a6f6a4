using UnityEngine;

public class CSkin
{
    public int mID;
    public int mLevel;
    
	public int mHP;               //hp
	public int mDefense;          //defence rate

    public float mReturnAttack;        //return damage
    
    public int mSpecial; //0= null 1= anti air 2= auto repair 3= reduce damage from boom 4= reduce damage for rate
    public float mSpecialArg;

    public int mSkill; //0= null 1= approximate invincible in specified time 2= alert enemy 3= big bang comlete breaking the enemy
    public float mChargeTime;
    
    public ESkinSpecialType Special 
    {
        get
        {
            return (ESkinSpecialType)mSpecial;
        }
    }
}
