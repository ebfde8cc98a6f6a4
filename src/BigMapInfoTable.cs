/*
 * Reads big-map layout values and counts from a key/value table and parses them into ints, floats
 * and vectors. Every getter goes through GetValueString, which loads the table on first use and
 * reads the "Value" column for the key. Enum-based getters use the enum member name as the key.
 * Empty values log an error and come back as zero.
 */
using UnityEngine;

public class BigMapInfoTable {

    #region Members

    private static OOFormArray   array;
      
	private static string BigMapInfoTablePath = "TextAssets/UI/big_map_info";

    #endregion

	#region Methods for private
	
	// Load the big map info table
	private static void ReadBigMapTable()
	{
		if (array == null)  // Only load once
		{
			array = OOFormArray.ReadFromResources(BigMapInfoTablePath);
		}
	}
	
	private static string  GetValueString(string key)  // get info by key 
	{
		ReadBigMapTable ();
		return array.GetString ("Value", key);
		
	}
	
	/**
	 * get the stageBossId 
	 */
	public static int GetStageBossId(int bossNum )
	{
		string value = GetValueString ("Boss_Anim");

		// Entries are comma-separated pairs such as "Boss_2:Enemy_15". For bossNum 2 this returns
		// 15. Prefixes are cut by length without checking their text. Entries without a colon log
		// an error and are skipped, and no match returns 0.
		string[] strValueArray = value.Trim().Split(',');
		if(strValueArray.Length > 0)
		{
			for(int i=0; i< strValueArray.Length; i++)
			{
				string[] someBossValue = strValueArray[i].Split(':');
				if(someBossValue.Length > 1)
				{
					string someBossNum = someBossValue[0].Substring("Boss_".Length);

					if(someBossNum == bossNum.ToString() )
					{
						string stageBossEnemyId =  someBossValue[1].Substring("Enemy_".Length);
						return StringToInt(stageBossEnemyId);
					}
				}else{	
					Debug.LogError("Can not get the BossInfo.");
				}

				
			}		
		}



		return 0;
	
		
	}

	/**
	 * get the float value with FloatType
	 * */
	public static float GetFloatInfo(FloatType type)
	{
		string value = GetValueString (type.ToString ());
		return StringToFloat (value);
	}
	/**
	 * get the int value with IntType
	 * */
	public static int GetIntInfo(IntType type)
	{
		string value = GetValueString (type.ToString ());
		return StringToInt (value);
	}

	/**
	 * get the vector3 value with Vector3Type
	 * */
    public static Vector3 GetVector3Info(Vector3Type type)
	{
		string value = GetValueString (type.ToString ());
		return StringToVector3 (value);
	}

	/**
	 *  get the position with stage number
	 *  */
	public static Vector3 GetStagePos(int stage)
	{
		// The key is built from the stage number, so stage 3 reads "Stage_3_Pos".
		string vectorString = GetValueString ("Stage_" + stage +"_Pos");
		return StringToVector3 (vectorString);
	}
	
	/**
	 * convert the string to int 
	 */
	private static int StringToInt(string str)
	{
		if (string.IsNullOrEmpty (str)) 
		{
			Debug.LogError("Fuck! The 'str' can not be null or empty!!!");
			return 0;
		}
		
		int tempInt = 0;
		// TryParse leaves 0 when parsing fails, so non-numeric text silently yields 0.
		int.TryParse(str, out tempInt);
		return tempInt;
	}

	/**
	 * convert the string to float
	 * */
	private static float StringToFloat(string str)
	{

		if (string.IsNullOrEmpty (str)) 
		{
			Debug.LogError("Fuck! The 'str' can not be null or empty!!!");
			return 0;
		}
		float tempFloat = 0;
		float.TryParse (str, out tempFloat);
		return tempFloat;
		
	}
	
	/**
	 * convert the string to Vector3
	 * */
	private static Vector3 StringToVector3(string str)
	{
		if (string.IsNullOrEmpty (str)) 
		{
			Debug.LogError("Fuck! The 'str' can not be null or empty!!!");
			return Vector3.zero;
		}
		// Needs at least three parts: "1,2" gives Vector3.zero, and "1,2,3,4" gives (1, 2, 3),
		// ignoring the extra part.
		string[] tempStrArray = str.Split (',');
		if (tempStrArray.Length >= 3)
		{
			Vector3 tempVector3 = new Vector3();
			tempVector3.x = StringToFloat (tempStrArray [0]);
			tempVector3.y = StringToFloat (tempStrArray [1]);
			tempVector3.z = StringToFloat (tempStrArray [2]);
			return tempVector3;
		}
		return  Vector3.zero ;
	}
	
	
	#endregion
	
	#region Enum
	
	
	/// <summary>
	/// Member names are used verbatim as table keys, so renaming one changes which row is read.
	/// </summary>
	public enum FloatType
	{
		Area_Width,
		BG_Width,
		
	}
	
	public enum IntType
	{
		Area_Count,
		Stage_Count,

	}
	
	public enum Vector3Type
	{
		Area1_Pos,
		Area_Sprite_Pos,
		Area_Name_Pos,
        End_Stone_Pos,
        Sprite_Scale
	}
	#endregion


}
