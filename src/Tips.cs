/*
 * Builds a list of loading tips from a per-language table, caching the table and the language it
 * came from. Each TipList access runs ReadTipTable, which uses the setting language's asset when
 * present and the initial-language table otherwise. The list is one shared instance refilled in
 * place, so references held by callers change when the language does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Tips
{
	private static string tipsPath = "TextAssets/Tips/loading_tips_";
	private static OOFormArray tipsArray = null;
	private static SystemLanguage tipsLanguage;
	
	private static List<string> _tipList = new List<string>();
	public static List<string> TipList{
		get
		{
			ReadTipTable();
			return _tipList;
		}
	}
	
	public static void ReadTipTable()
	{
		if (GameSetting.SettingLanguage != GameSetting.InitLanguage) 
		{
			bool bFind = ReadTartgetTable();
			if (!bFind)
			{
				ReadInitTable();
			}
		}
		else
		{
			ReadInitTable();
		}	
	}
	
	private static bool ReadTartgetTable()
	{
		// This language's table is already loaded, so the list is left as it is.
		if (tipsArray != null && tipsLanguage == GameSetting.SettingLanguage)
		{
			return true;
		}
		
		TextAsset table = Resources.Load(tipsPath + GameSetting.SettingLanguage.ToString()) as TextAsset;
		if (table != null)
		{
			tipsArray = OOFormArray.GetForm(table.text);
			tipsLanguage = GameSetting.SettingLanguage;
			SetTipList();
			return true;
		}
		
		return false;
	}
	
	private static void ReadInitTable()
	{
		if (tipsArray == null || tipsLanguage != GameSetting.InitLanguage)
		{			
			tipsArray = OOFormArray.ReadFromResources(tipsPath + GameSetting.InitLanguage.ToString());
			tipsLanguage = GameSetting.InitLanguage;
			
			if (tipsArray != null)
			{
				SetTipList();
			}
			else 
			{
				Debug.LogError("Can not read the init tips!!!");
			}
		}
	}	
	
	private static void SetTipList()
	{
		_tipList.Clear();
		// Row 0 is skipped. Rows whose first cell starts with "//" are treated as comments and
		// left out.
		for (int i = 1; i < tipsArray.mRowCount; i++) 
		{
			tipsArray.SetCurrentRow(i);
			if(tipsArray.GetString(0).StartsWith("//"))
				continue;
			_tipList.Add(tipsArray.GetString("Tip"));
		}
	}
}
