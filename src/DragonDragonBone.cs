/*
 * JSON data classes: a slot lists displays with a z value and a parent name, a skin lists slots,
 * and a bone has a name and a DragonTransform.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonSlot
{
	public List<DragonDisplay> display;
	public int z;
	public string parent;
	public string name;
}

public class DragonSkin
{
	public List<DragonSlot> slot;
	public int name;
}

public class DragonBone
{
	public DragonTransform transform;
	public string name;
}
