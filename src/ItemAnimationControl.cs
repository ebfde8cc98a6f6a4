/*
 * Loads an item's sprite clips under their plain names. Clips are added without clearing earlier
 * ones, and the empty Update means the base class's queue, tick and finish-message handling aren't
 * driven from here.
 */
using UnityEngine;
using EasyMotion2D;

public class ItemAnimationControl : SpriteAnimationControl
{     
    private int mItemID = 0;
    
    public ItemAnimationControl()
    {
		
    }
    
    public void InitWithID(int itemID)
    {
        mItemID = itemID;
        if (mAnimation == null)
        {
            mAnimation = GetComponent<SpriteAnimation>();
        }
        
        AnimationGroup anim = (AnimationGroup)Resources.Load("AnimationGroup/Item/Item_" + itemID.ToString());
        if (anim == null)
        {
            return;
        }
        
        for (int i = 0; i < anim.mAnimationGroup.Count; i++)
        {
            mAnimation.AddClip(anim.mAnimationGroup[i].mAnimationClip, anim.mAnimationGroup[i].mAnimationName);
        }
    }

    void Start()
    {
        OnStart();
    }
    
    void Update()
    {
    }
}
