using UnityEngine;

public partial class TableManager
{
	/// <summary>
	/// Reads a cell "x,y[,angle]" into a position and an angle; missing parts keep their value.
	/// </summary>
	public static void SetPos(string str, ref Vector3 pos, ref float angle)
	{
		if (string.IsNullOrEmpty(str))
			return;
		string[] parts = str.Split(',');
		if (parts.Length >= 2)
			pos = new Vector3(DefensePirateTool.StringToFloat(parts[0]), DefensePirateTool.StringToFloat(parts[1]), pos.z);
		if (parts.Length >= 3)
			angle = DefensePirateTool.StringToFloat(parts[2]);
	}
}
