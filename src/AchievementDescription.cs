/*
 * Looks up localized achievement names and descriptions, keyed by the achievement ID as a string.
 * Each getter first calls CheckDescriptTable. That method loads the table for the setting
 * language, or falls back to the initial-language table when no asset exists for it. The table and
 * the language it came from are kept in static fields.
 */
using UnityEngine;

public class AchievementDescription
{
	private static OOFormArray mDescriptTable;
	private static SystemLanguage mTableLanguage;
	
	private static string DescriptionTablePath = "TextAssets/Descriptions/achievement_descriptions_";
	private static void CheckDescriptTable()
	{
		if (GameSetting.SettingLanguage != GameSetting.InitLanguage)
		{
			// When the setting language differs from the initial one, this asset is loaded and
			// parsed again on every call. Only the initial-language path checks the cache.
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
		// Reloads only when nothing is loaded yet or the cached table belongs to another language,
		// for example after the setting language was switched back.
		if (mDescriptTable == null || mTableLanguage != GameSetting.InitLanguage)
		{
			mDescriptTable = OOFormArray.ReadFromResources(DescriptionTablePath + GameSetting.InitLanguage.ToString());
			mTableLanguage = GameSetting.InitLanguage;
		}				
	}
	
	public static string GetName(int achieveID)
	{
		CheckDescriptTable();
		return mDescriptTable.GetString("Name", achieveID.ToString());
	}
	
	public static string GetDescription(int achieveID)
	{
		CheckDescriptTable();
		return mDescriptTable.GetString("Description", achieveID.ToString());
	}
}
