/*
 * Data classes that mirror the armature JSON as a tree. A file holds armatures, and each armature
 * holds bones, skins and animations; an animation holds timelines, and a timeline holds frames.
 * GetUniDragonFile parses the text with LitJson's JsonMapper, which matches JSON keys to these
 * field names, so renaming a field breaks loading.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class DragonFrame
{
	/// <summary>
	/// Both transforms are created up front, so they are never null on a newly constructed frame.
	/// </summary>
	public DragonTransform transform = new DragonTransform();
	public DragonColorTransform colorTransform = new DragonColorTransform();
	public float z;
	
	public float tweenEasing;
	public int duration;
	public int displayIndex;
}

public class DragonTimeLine
{
	public float scale, offset;
	public string name;
	
	public List<DragonFrame> frame;
}

public class DragonAnimation
{
	public int duration;
	public string tweenEasing;
	public int loop;
	public float scale;
	public float fadeInTime = 0;
	public string name;
	
	public List<DragonTimeLine> timeline;
}

public class DragonArmature
{
	public List<DragonBone> bone;
	public List<DragonSkin> skin;
	public List<DragonAnimation> animation;
	
	public string name;
}

public class UniDragonFile
{
	public List<DragonArmature> armature;
	
	public double version;
	public string name;
	public int frameRate;
	
	/// <summary>
	/// Parses a whole JSON document into the tree in one call; malformed text fails inside
	/// JsonMapper.
	/// </summary>
	public static UniDragonFile GetUniDragonFile( string text )
	{
		return JsonMapper.ToObject<UniDragonFile>( text );
	}
}
