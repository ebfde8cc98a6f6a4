/*
 * Asset holding a list of animation names beside a list of clips.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

public class PlayerAnimationGroup : ScriptableObject
{
    public List<string> mAnimationName;
    public List<SpriteAnimationClip> mAnimationClip;
}
