/*
 * Reads configuration values from the "Content" column of a table loaded once from Resources,
 * keyed by enum names or fixed keys. The int getters convert through DefensePirateTool.StringToInt
 * with a default supplied by the caller. GetConfigIdList parses a comma-separated list. Every
 * accessor loads the table first, so callers need no setup call.
 */
using UnityEngine;
using System.Collections.Generic;

public class Config 
{

	private static OOFormArray configInfos;

	private static string configPath = "TextAssets/Config/config";

	public static void LoadConfigTable()
	{
		if (configInfos == null)
		{
			configInfos = OOFormArray.ReadFromResources(configPath);
		}
	}

	public static int GetIntValue(EIntValue type, int defaultValue)
	{
		LoadConfigTable ();
		string valWrapper = ReadTableItem(type.ToString());
		return DefensePirateTool.StringToInt(valWrapper,defaultValue);
	}

    public static int GetPersistentWeapon(int defaultValue)
    {
        LoadConfigTable();
        string valWrapper = ReadTableItem("PersistentWeapon");
        return DefensePirateTool.StringToInt(valWrapper, defaultValue);
    }
    public static int GetPersistentItem(int defaultValue)
    {
        LoadConfigTable();
        string valWrapper = ReadTableItem("PersistentItem");
        return DefensePirateTool.StringToInt(valWrapper, defaultValue);
    }

	public static List<int> GetConfigIdList(EConfig type)
	{
		LoadConfigTable();
		List<int> IdList = new List<int>();
		string cfgStr = ReadTableItem (type.ToString ());
		
		if (!string.IsNullOrEmpty (cfgStr)) 
		{
			// Only IDs above zero are kept, so entries read as 0 (the default passed here) are
			// dropped. An empty value gives an empty list, not null.
			string[] idStrings = cfgStr.Split (',');
			if (idStrings != null && idStrings.Length > 0) 
			{
				foreach (string idString in idStrings)
				{
					int id = DefensePirateTool.StringToInt(idString, 0);
					if (id > 0)
					{
						IdList.Add(id);
					}
				}
			}
		}
		return IdList;
	}

	private static string ReadTableItem(string item)
	{
		LoadConfigTable ();
		return configInfos.GetString ("Content", item);
	}

    /// <summary>
    /// Member names are the row keys in the table.
    /// </summary>
    public enum EConfig
    {
        WeaponList = 0,
        ItemList = 1,
        SkinList = 2,
        PetList = 3,
        AchieveList = 4,
        RecDialogsInMap = 5
    }

    public enum EIntValue
    {
        BombPrice = 0,
        DialogMode = 1,
        UseRecommandDialog = 2,
        UseDaShuang = 3,
        ShowPkgButtons = 4,

    }
}
