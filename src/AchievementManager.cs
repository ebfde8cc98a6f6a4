/*
 * Counts progress toward achievements from game events. Each event method loads, once, the ids
 * that count for its achievement type. For a matching id it raises that achievement's saved count
 * in Saver. Counts are written to Saver's data with SetAchievementSave, but Save is not called
 * here.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager {
	
	private List<int> killEnemyList;
	private List<int> enemyAttackList;
	private List<int> useItemList;
	
	
	/// <summary>
	/// The constructor is private, so the only instance comes from Instance, which creates it on
	/// first use.
	/// </summary>
	private AchievementManager(){}
	
	private static AchievementManager _instance = null;
	public static AchievementManager Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new AchievementManager();
			}
			return _instance;
		}
	}

	
	/// <summary>
	/// Loaded on first use and kept for the life of the instance.
	/// </summary>
	private void CheckKillEnemyList()
	{
		if (killEnemyList == null) {
			killEnemyList = StoreTableManager.GetAchieveTypeList(AchievementType.KillEnemy);
		}
	}
	
	private void CheckEnemyAttackList()
	{
		if (enemyAttackList == null) {
			enemyAttackList = StoreTableManager.GetAchieveTypeList(AchievementType.EnemyAttack);
		}
	}
	
	private void CheckUseItemList()
	{
		if (useItemList == null) {
			useItemList = StoreTableManager.GetAchieveTypeList(AchievementType.UseItem);
		}
	}
	
	
	
	public void KilledEnemy(int enemyID)
	{
		CheckKillEnemyList();
		if (killEnemyList.Contains(enemyID)) {
			StoreAchievement achieveInfo = StoreTableManager.GetAchievementInfo(AchievementType.KillEnemy, enemyID);
			SAchieve achieveSave = Saver.Instance.GetAchievementSave(achieveInfo.ID);
			// Increments stop at the target, so counting one at a time never exceeds it.
			if (achieveSave.FinishCount < achieveInfo.TargetAmount) {
				achieveSave.FinishCount++;
				Saver.Instance.SetAchievementSave(achieveInfo.ID, achieveSave);
			}
		}
	}
	
	public void EnemyAttackedMe(int enemyID)
	{
		CheckEnemyAttackList();
		if (enemyAttackList.Contains(enemyID)) {
			StoreAchievement achieveInfo = StoreTableManager.GetAchievementInfo(AchievementType.EnemyAttack, enemyID);
			SAchieve achieveSave = Saver.Instance.GetAchievementSave(achieveInfo.ID);
			if (achieveSave.FinishCount < achieveInfo.TargetAmount) {
				achieveSave.FinishCount++;
				Saver.Instance.SetAchievementSave(achieveInfo.ID, achieveSave);
			}
		}
	}
	
	public void UsedItem(int itemID)
	{
		CheckUseItemList();
		if (useItemList.Contains(itemID)) {
			StoreAchievement achieveInfo = StoreTableManager.GetAchievementInfo(AchievementType.UseItem, itemID);
			SAchieve achieveSave = Saver.Instance.GetAchievementSave(achieveInfo.ID);
			if (achieveSave.FinishCount < achieveInfo.TargetAmount) {
				achieveSave.FinishCount++;
				Saver.Instance.SetAchievementSave(achieveInfo.ID, achieveSave);
			}
		}
	}
	
	/// <summary>
	/// Only positive jewel purchases count, all toward the single achievement found by BuyJewel and
	/// 2.
	/// </summary>
	public void BoughtPayGoods(WealthType type, int amount)
	{
		if (type != WealthType.Jewel)
		{
			return;
		}
		if (amount > 0)
		{
			StoreAchievement achieveInfo = StoreTableManager.GetAchievementInfo(AchievementType.BuyJewel, 2);
			SAchieve achieveSave = Saver.Instance.GetAchievementSave(achieveInfo.ID);
			if (achieveSave.FinishCount < achieveInfo.TargetAmount) {
				// The whole amount is added while the count is below the target, so it can go past
				// it: a count of 90 with a target of 100, plus 50, gives 140. AchieveCard caps the
				// displayed number.
				achieveSave.FinishCount += amount;
				Saver.Instance.SetAchievementSave(achieveInfo.ID, achieveSave);
			}
		}
	}
}
