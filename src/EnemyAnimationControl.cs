/*
 * Loads an enemy's sprite clips under names suffixed with the enemy ID, along with the clips of
 * the enemy it changes into, and plays them by plain name using the current ID. InitWithID clears
 * and reloads only when the ID isn't already loaded, so switching between an enemy and its change
 * form keeps both sets. AddAnimationGroup also totals the lengths of the hit-reaction clips into
 * mHitDelay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EasyMotion2D;


public class EnemyAnimationControl : SpriteAnimationControl
{     
    public GameObject mEnemyLogic;
    List<int> mIDList = new List<int>();
    public int mCurrentID = 0;
    public float mHitDelay = 0;
    public EnemyAnimationControl()
    {
		
    }
    public void InitWithID(int enemyID)
    {
        mCurrentID = enemyID;
        if (mAnimation == null)
        {
            mAnimation = GetComponent<SpriteAnimation>();
        }
        // An ID already in the list means its clips, and its change form's, are loaded; only the
        // current ID changes, so Play picks the other suffixed set.
        if (mIDList.Contains(enemyID))
        {
            return;
        }
        
        mAnimation.Clear();
        mIDList.Clear();
        
        AddAnimationGroup(enemyID);

        // The change target is stored as a float argument; zero means there is no second form.
        CEnemy enemyData = TableManager.GetEnemyData(enemyID, true);
        int changeID = (int)enemyData.mChangeArg;
        if(changeID == 0)
        {
            return;
        }
        AddAnimationGroup(changeID);
    }

    public void AddAnimationGroup(int enemyID)
    {
        // The ID is recorded before loading, so a missing resource still counts as loaded.
        mIDList.Add(enemyID);
        AnimationGroup anim = null;
        if (GameMainManager.Instance.mEnemyAnimationGroupDic.ContainsKey(enemyID))
        {
            anim = GameMainManager.Instance.mEnemyAnimationGroupDic[enemyID];
        }
        else
        {
            anim = Resources.Load<AnimationGroup>("AnimationGroup/Enemy2/Enemy_" + enemyID.ToString());
        }

        if (anim == null)
        {
            return;
        }
        // Reset before summing; a group without hit reactions leaves the value untouched.
        if(EnemyLogicBase.HasHitReaction(enemyID))
        {
            mHitDelay = 0;
        }
        
        for (int i = 0; i < anim.mAnimationGroup.Count; i++)
        {
            if (anim.mAnimationGroup[i].mAnimationName == "Idle")
            {
                // Idle for IDs 1–25, 101, 201 and 301 is added whole; every other enemy's Idle
                // goes through the overload with bounds 1 and 1.
                if ((enemyID >= 1 && enemyID <= 25) || (enemyID == 101 || enemyID == 201 || enemyID == 301))
                {
                    AddClip(anim.mAnimationGroup[i].mAnimationClip, anim.mAnimationGroup[i].mAnimationName + enemyID);
                }
                else
                {
                    AddClip(anim.mAnimationGroup[i].mAnimationClip, anim.mAnimationGroup[i].mAnimationName + enemyID, 1, 1);
                }
            }
            else
            {
                AddClip(anim.mAnimationGroup[i].mAnimationClip, anim.mAnimationGroup[i].mAnimationName + enemyID);
            }
            if(EnemyLogicBase.HasHitReaction(enemyID))
            {
                if(anim.mAnimationGroup[i].mAnimationName == "FHited" || anim.mAnimationGroup[i].mAnimationName == "HitedMove")
                {
                    mHitDelay += anim.mAnimationGroup[i].mAnimationClip.length;
                }
            }
        }
    }
    
    public void AddClip(SpriteAnimationClip clip, string clipName)
    {
        mAnimation.AddClip(clip, clipName);
    }
    
    public void AddClip(SpriteAnimationClip clip, string clipName, int from, int to)
    {
        mAnimation.AddClip(clip, clipName, from, to);
    }

    void Start()
    {
        OnStart();
    }
    
    void Update()
    {
        OnUpdate();
    }

    /// <summary>
    /// Appends the current ID, so Play("Idle") with ID 7 plays the clip "Idle7".
    /// </summary>
    public override void Play(string animationName)
    {
        base.Play(animationName + mCurrentID);
    }
}
