/*
 * Plain data for the armature JSON. DragonTransform holds eight floats, and its ToString prints
 * all but pX and pY. DragonDisplay pairs a type and name with one such transform.
 */
using UnityEngine;

public class DragonTransform
{
	public float scX, scY, x, skX, y, skY, pX, pY;
	
	public override string ToString ()
	{
		return "x:" + x + "  y:" + y +  "  scX:" + scX + "  scY:" + scY + "  skX:" + skX + "  skY" + skY;
	}
}

public class DragonDisplay
{
	public string type;
	public DragonTransform transform;
	public string name;
}
