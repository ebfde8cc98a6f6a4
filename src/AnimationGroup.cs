/*
 * Asset holding named sprite animation clips, each with a loop flag and a path. GetAnimationClip
 * looks a clip up by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

[Serializable]
public class CAnimationGroup
{
    public string mAnimationName;
    public SpriteAnimationClip mAnimationClip;
    public bool mIsLoop;
    public string mPath = string.Empty;
}

public class AnimationGroup : ScriptableObject
{
    public List<CAnimationGroup> mAnimationGroup = new List<CAnimationGroup>();

    /// <summary>
    /// Scans the list in order, so the first entry whose name matches wins; null comes back when
    /// none matches.
    /// </summary>
    public SpriteAnimationClip GetAnimationClip(string clipName)
    {
        foreach (var animationGroup in mAnimationGroup)
        {
            if (animationGroup.mAnimationName == clipName)
            {
                return animationGroup.mAnimationClip;
            }
        }

        return null;
    }
}
