/*
 * Returns localized strings from two tables loaded once from Resources. A tag table is keyed by
 * StringTag names; a sentence table is keyed by strings or StringDescript names. Each language is
 * a column, and a language without one falls back to the initial language's column. Overloads
 * without a language use GameSetting.SettingLanguage.
 */
using UnityEngine;

public class StringTable
{
	private static OOFormArray mDescriptTable;
	
	private static OOFormArray mTagTable = null;

	public static void CheckTagTable()
	{
		if (mTagTable == null)
		{
            mTagTable = OOFormArray.ReadFromResources("TextAssets/StringTable/string_table_tags");
		}
	}
	
	public static string GetTag(StringTag tag, SystemLanguage language)
	{
		CheckTagTable();
		if (mTagTable.GetColumn(language.ToString()) != -1)
		{
            return mTagTable.GetString(language.ToString(), tag.ToString());
		}
		
		return mTagTable.GetString(GameSetting.InitLanguage.ToString(), tag.ToString());
	}
	
	public static string GetTag(StringTag tag)
	{
		CheckTagTable();
		return GetTag(tag, GameSetting.SettingLanguage);
	}
			
	
	
	public static void CheckDescriptTable()
	{
		if (mDescriptTable == null)
		{
            mDescriptTable = OOFormArray.ReadFromResources("TextAssets/StringTable/string_table_sentences");
		}
	}
	
	public static string GetDescript(string descript, SystemLanguage language)
	{		
		CheckDescriptTable();
		
		string column = language.ToString();
		// With no column for the requested language, the same key is read from the initial
		// language's column.
		if (mDescriptTable.GetColumn(column) == -1)
		{
			column = GameSetting.InitLanguage.ToString();
		}
		
        return mDescriptTable.GetString(column, descript);
	}
	
	public static string GetDescript(StringDescript descript, SystemLanguage language)
	{
		return GetDescript(descript.ToString(), language);
	}

	
	public static string GetDescript(string descript)
	{
		return GetDescript(descript, GameSetting.SettingLanguage);
	}
	
	public static string GetDescript(StringDescript descript)
	{
		return GetDescript(descript.ToString());
	}
}
