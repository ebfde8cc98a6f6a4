/*
 * Loads the player's sprite clips for each weapon in the level's weapon list, naming each clip by
 * weapon ID and clip name, and preloads that weapon's avatar group. AddAnimation does the same for
 * one weapon later, and PlayAnimation skips names with no clip.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class PlayerAnimationControl : SpriteAnimationControl
{     
    public PlayerAnimationControl()
    {
		
    }
    
    public void InitWithID(int playerID)
    {        
        if (mAnimation == null)
        {
            mAnimation = GetComponent<SpriteAnimation>();
        }
        
        List<int> weaponGroup = LevelDataCenter.Instance.mWeaponList;
        
        foreach (int weaponID in weaponGroup)
        {
            AnimationGroup anim = (AnimationGroup)Resources.Load("AnimationGroup/Player/" + playerID.ToString() + "/" + weaponID.ToString());
            if (anim == null)
            {
                continue;
            }
            
            foreach (CAnimationGroup group in anim.mAnimationGroup)
            {
                SpriteAnimationClip clip = group.mAnimationClip;
                // Example: weapon 102's Idle clip becomes "102_Idle".
                mAnimation.AddClip(clip, weaponID.ToString() + "_" +  group.mAnimationName);
            }
            
            // Skipped for weapons whose group is missing, because of the continue above.
            PreloadAvatar(weaponID);
        }
    }

    /// <summary>
    /// Relies on mAnimation having been set by InitWithID or OnStart.
    /// </summary>
    public void AddAnimation(int playerID, int weaponID)
	{
		AnimationGroup anim = (AnimationGroup)Resources.Load("AnimationGroup/Player/" + playerID.ToString() + "/" + weaponID.ToString());
		if (anim == null)
		{
			return; 
		}
		
		foreach (CAnimationGroup group in anim.mAnimationGroup)
		{
			SpriteAnimationClip clip = group.mAnimationClip;
			mAnimation.AddClip(clip, weaponID.ToString() + "_" +  group.mAnimationName);
		}
		
		PreloadAvatar(weaponID);
	}

	public void PreloadAvatar(int weaponID)
	{
		// The result is discarded, so the call serves only to load the asset ahead of use.
		Resources.Load<AvatarGroup>("AnimationGroup/Avatar/Weapon_" + weaponID.ToString());
	}

    void Start()
    {
        OnStart();
    }
    
    void Update()
    {
        OnUpdate();
    }
    
    public void PlayAnimation(string animationName)
    {
        // Guards the base Play, which reads the clip's length from animationStates and needs the
        // clip to exist.
        if (mAnimation[animationName] == null)
        {
            return;
        }
        
        Play(animationName);
    }
}
