/*
 * ScriptableObject that only holds three asset references: two text assets and a folder object.
 */
using UnityEngine;

public class UniDragon2EMTool : ScriptableObject
{
	public TextAsset mSpriteAsset;
	public Object  mSpriteFolder;
	public TextAsset  mAnimationGroup;
}
