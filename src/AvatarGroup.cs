/*
 * Asset holding two lists, one of names and one of sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

public class AvatarGroup : ScriptableObject
{
    public List<string> mNameList = new List<string>();
    public List<EasyMotion2D.Sprite> mSpriteList = new List<EasyMotion2D.Sprite>();
}
