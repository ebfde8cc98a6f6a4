/*
 * Returns lottery description text from a table loaded once, with one column per language and rows
 * keyed by type number. A language without a column falls back to the initial language's column.
 * The one-argument overload uses the setting language.
 */
using UnityEngine;

public class LotteryDecription
{
	private static OOFormArray mDescriptTable;
	
	private static string DescriptionTablePath = "TextAssets/Descriptions/lottery_descriptions";
	private static void CheckDescriptTable()
	{
		if (mDescriptTable == null)
		{
			mDescriptTable = OOFormArray.ReadFromResources(DescriptionTablePath);
		}
	}
	
	public static string GetDescriptString(int type, SystemLanguage language)
	{
		CheckDescriptTable();
		if (mDescriptTable.GetColumn(language.ToString()) != -1)
		{
			return mDescriptTable.GetString(language.ToString(), type.ToString());
		}
		
		return mDescriptTable.GetString(GameSetting.InitLanguage.ToString(), type.ToString());
	}
	
	public static string GetDescriptString(int type)
	{
		CheckDescriptTable();
		return GetDescriptString(type, GameSetting.SettingLanguage);
	}
}
