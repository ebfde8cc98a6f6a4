/*
 * Reads per-level data from a table loaded once from Resources, indexed by level number. It
 * provides the gold bonus, the special-level flag and the enemy ID list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelInfosTable
{
	private static OOFormArray array;
	
	private static string levelTablePath = "TextAssets/GameDatas/level_infos";
	
	private static void ReadLevelInfoTable()
	{
        if (array == null)
        {
            array = OOFormArray.ReadFromResources(levelTablePath);
        }
	}
	
	public static int GetGoldBonus(int level)
	{
		ReadLevelInfoTable();
		return array.GetInt("Gold_Bonus", level);
	}
	
	public static List<int> GetLevelEnemies(int level)
	{
		ReadLevelInfoTable();
		
		List<int> list = null;
		// Parts that fail to parse are skipped, so "4,7,x" gives [4, 7]. Split returns at least
		// one element, so a non-null value always yields a list, possibly empty.
		string[] enemies = array.GetString("EnemyIDs", level).Split(new char[] { ',' });
		int count = enemies.Length;
		if (count > 0)
		{
			list = new List<int>(count);
			
			for (int i = 0; i < count; i++)
			{
				int n = 0;
				if (int.TryParse(enemies[i], out n))
				{
					list.Add(n);
				}
			}
		}
		
		return list;
	}
	
	public static int GetIsSpecialLevel(int level)
	{
		ReadLevelInfoTable();
		return array.GetInt("IsSpecialLevel", level);
	}
}
