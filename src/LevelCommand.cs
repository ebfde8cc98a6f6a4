/*
 * One parsed row of a level script: a command name and string arguments keyed "arg1".."arg4".
 * GetFloat and GetInt read an argument as either a range "a_b" picked at random, a list "a,b,c"
 * with one item picked, or a plain number. A missing key or an empty string returns the default.
 */
using UnityEngine;
using System.Collections;

public class LevelCommand {
	
	public string mCommand;
	
	public Hashtable mArgs;
	
	public const int Arg_Count = 4;
	
	public float GetFloat (string argKey, float defaultFloat = 0) {
		if (!mArgs.ContainsKey(argKey)) return defaultFloat;
		string str = (string)mArgs[argKey];
		if (str == string.Empty) return defaultFloat;
		// The underscore test comes first, so a value containing both "_" and "," is treated as a
		// range.
		if (str.Contains("_")) {
			string[] numbers = str.Split('_');
			float val1 = DefensePirateTool.StringToFloat(numbers[0], defaultFloat);
			float val2 = DefensePirateTool.StringToFloat(numbers[1], defaultFloat);
			// Float Random.Range includes both ends, so "1_3" can give any value from 1 to 3.
			return Random.Range(val1, val2);
		}
		if (str.Contains(",")) {
			string[] numbers = str.Split(',');
			int n = Random.Range(0, numbers.Length);
			return DefensePirateTool.StringToFloat(numbers[n]);
		}
		return DefensePirateTool.StringToFloat(str, defaultFloat);
	}
	
	public int GetInt (string argKey, int defaultInt = 0) {
		if (!mArgs.ContainsKey(argKey)) return defaultInt;
		string str = (string)mArgs[argKey];
		if (str == string.Empty) return defaultInt;
		if (str.Contains("_")) {
			string[] numbers = str.Split('_');
			int val1 = DefensePirateTool.StringToInt(numbers[0], defaultInt);
			int val2 = DefensePirateTool.StringToInt(numbers[1], defaultInt);
			// Integer Random.Range excludes the upper end, so "2_5" gives 2, 3 or 4.
			return Random.Range(val1, val2);
		}
		if (str.Contains(",")) {
			string[] numbers = str.Split(',');
			int n = Random.Range(0, numbers.Length);
			return DefensePirateTool.StringToInt(numbers[n]);
		}
		return DefensePirateTool.StringToInt(str, defaultInt);
	}
}
