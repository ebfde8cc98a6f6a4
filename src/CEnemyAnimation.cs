/*
 * Holds an enemy's height, sounds and shoot offset, and parses the offset text into a vector on
 * demand.
 */
using UnityEngine;

public class CEnemyAnimation
{
    public int mID;
    public int mHeight;
    public string mShootOffset;       //attack offset, x, y
    public string mSoundAttack;      //sound the enemy attacked
    public string mSoundMove;
    public string mSoundDie;
    
    /// <summary>
    /// Parses on each read: "12,-30" gives (12,-30,0), a single value sets only x, extra parts are
    /// ignored, and an empty string gives zero; float.Parse throws on a part that isn't a number.
    /// </summary>
    public Vector3 ShootOffset
    {
        get
        {
            Vector3 result = Vector3.zero;
            if(mShootOffset.Length > 0)
            {
                string [] vectorString = mShootOffset.Split(new char[] {','});
                if(vectorString.Length >= 1)
                {
                    result.x = float.Parse(vectorString[0]);
                }
                
                if(vectorString.Length >= 2)
                {
                    result.y = float.Parse(vectorString[1]);
                }
            }
            
            return result;
        }
    }
};
