/*
 * Looks up localized goods names, descriptions and unlock conditions, passing the key string
 * through unchanged. Each getter first calls CheckDescriptTable. It loads the setting language's
 * table, or falls back to the initial-language table when that asset is missing. The table and its
 * language are kept in static fields shared by all three getters.
 */
using UnityEngine;

public class GoodsDescription
{
	private static OOFormArray mDescriptTable;
	private static SystemLanguage mTableLanguage;
	
	private static string DescriptionTablePath = "TextAssets/Descriptions/goods_descriptions_";
	private static void CheckDescriptTable()
	{
		if (GameSetting.SettingLanguage != GameSetting.InitLanguage)
		{
			// When the setting language differs from the initial one, this asset is loaded and
			// parsed again on every call.
			TextAsset table = Resources.Load(DescriptionTablePath + GameSetting.SettingLanguage.ToString()) as TextAsset;
			if (table != null)
			{
				mDescriptTable = OOFormArray.GetForm(table.text);
				mTableLanguage = GameSetting.SettingLanguage;
			}
			else
			{
				ReadInitTable();
			}
		}
		else
		{	
			ReadInitTable();
		}
			
	}
	private static void ReadInitTable()
	{
		// Reloads only when nothing is loaded yet or the cached table belongs to another language.
		if (mDescriptTable == null || mTableLanguage != GameSetting.InitLanguage)
		{
			mDescriptTable = OOFormArray.ReadFromResources(DescriptionTablePath + GameSetting.InitLanguage.ToString());
			mTableLanguage = GameSetting.InitLanguage;
		}				
	}
	
	public static string GetName(string args)
	{
		CheckDescriptTable();
		return mDescriptTable.GetString("Name", args);
	}
	
	public static string GetDescription(string args)
	{
		CheckDescriptTable();
		return mDescriptTable.GetString("Description", args);
	}
	
	public static string GetUnlockCondition(string args)
	{
		CheckDescriptTable();
		return mDescriptTable.GetString("UnlockCondition", args);
	}
}
