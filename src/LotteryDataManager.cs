/*
 * Holds the wheel's current item set and draws results from it, as a singleton created on first
 * access that loads or creates the set from the save. A set has 12 table entries: 2 of type 1, 9
 * of type 2 and 1 special of type 3, placed in a random order. It is saved as Type/Num pairs
 * together with the remaining free spins and the special item's index. A draw reads a Chance_N
 * column chosen by spin count and tops the special item up so the odds total 100. The drawn entry
 * stays in Result_Object until ReceiveLotteryedObject grants it or its replacement and saves.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class LotteryDataManager
{
    private LotteryDataManager() 
    {
        LoadLotteryItemSave(); 
    }
    private static LotteryDataManager _instance = null;
    /// <summary>
    /// The first access runs the constructor, which loads or creates the item set before any caller
    /// reads it.
    /// </summary>
    public static LotteryDataManager Instance 
    {
        get 
        {
            if(_instance == null)
                _instance = new LotteryDataManager();
            return _instance;
        }
    }

    #region Lottery Datas

    private int _remain_free_times;
    public int Remain_Free_Times { get { return _remain_free_times; } }

    private List<StoreLotteryData> _curLotteryItems;
    /// <summary>
    /// Every read rechecks the once-only items against the save, so an item unlocked since the last
    /// read is flagged here.
    /// </summary>
    public List<StoreLotteryData> CurLotteryItems {
        get {
            CheckSave(_curLotteryItems);
            return _curLotteryItems;
        } 
    }

    private void CheckSave(List<StoreLotteryData> items)
    {
        if (items == null || items.Count == 0) { return; }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].IsOnceItem != 0)
            {
                int itemID = items[i].Object_ID;
                if (itemID > 100)
                {
                    bool isUnlocked = false;
                    // The hundreds digit of the ID picks the save category: 305 gives 3, so the
                    // skin save is checked. IDs of 100 or below are skipped.
                    switch (itemID / 100)
                    {
                        case 1: isUnlocked = Saver.Instance.GetWeaponSave(itemID).IsUnlocked; break;
                        case 2: isUnlocked = Saver.Instance.GetItemSave(itemID).IsUnlocked; break;
                        case 3: isUnlocked = Saver.Instance.GetSkinSave(itemID).IsUnlocked; break;
                        case 4: isUnlocked = Saver.Instance.GetPetSave(itemID).IsUnlocked; break;
                    }
                    // The flag is only ever set to 1 here, never cleared.
                    if (isUnlocked) { items[i].Use_Replace_Now = 1; }
                }
            }
        }
    }
    /// <summary>
    /// Runs the list check on a single entry by wrapping it in a one-element list.
    /// </summary>
    private StoreLotteryData CheckSave(StoreLotteryData item)
    {
        List<StoreLotteryData> items = new List<StoreLotteryData>();
        items.Add(item);
        CheckSave(items);
        return items[0];
    }

    private int _special_item_index;
    public int Special_Item_Index { get { return _special_item_index; } }

    private StoreLotteryData _result_obj;
    public StoreLotteryData Result_Object { get { return _result_obj; } }

    /// <summary>
    /// 模拟转出一个结果
    /// </summary>
    public int StartToLottery(int times, int maxChanceRow = 11)
    {
        // Keeps the drawn entry so ReceiveLotteryedObject can grant it after the animation.
        int index = GetLotteryObject(times, CurLotteryItems, Special_Item_Index, maxChanceRow);
        _result_obj = CurLotteryItems[index];
        return index;
    }
    #endregion
     
    #region Load And Save Items

    private void LoadLotteryItemSave()
    {
        SLottery lotSave = Saver.Instance.GetLotterySave(1);
        // A save that fails the checks is replaced by a fresh set with the full free-spin count
        // from table row 1, and that set is saved at once.
        if (CheckLotterySave(lotSave))
        {
            SetLotteryInfo(lotSave.Remain_Free_Times, CovertLotteryItemsTo(lotSave.Today_Items), lotSave.SpecialItemIndex);
        }
        else { SetTotalNewLotteryItemsAndSave(); }
    }
    public void RefreshOnlyLotteryItems()
    {
        // A reroll keeps the current free-spin count rather than restoring the table's full count.
        int remainTimes = Saver.Instance.GetLotterySave(1).Remain_Free_Times;

        int specialItem;
        List<StoreLotteryData> items = RefreshLotteryItems(out specialItem);

        SetLotteryInfo(remainTimes, items, specialItem);
        SaveLotteryItems(remainTimes, items, specialItem);
    }

    public void SetTotalNewLotteryItemsAndSave()
    { 
        int total_free_times = StoreTableManager.GetLotteryInfo(1).Free_Times;

        int specialItem;
        List<StoreLotteryData> items = RefreshLotteryItems(out specialItem);

        SetLotteryInfo(total_free_times, items, specialItem);
        SaveLotteryItems(total_free_times, items, specialItem);
    }

    private void SetLotteryInfo(int remain, List<StoreLotteryData> items, int specialItem)
    {
        _remain_free_times = remain;
        _special_item_index = specialItem;
        _curLotteryItems = items;
    }

    /// <summary>
    /// A save is usable only if it exists, has non-negative free spins and special index, and holds
    /// at least one item.
    /// </summary>
    private bool CheckLotterySave(SLottery lotSave) 
    {
        if (lotSave == null) { Debug.LogWarning("The 'lotSave' is null."); return false; }
        if (lotSave.Remain_Free_Times < 0) { Debug.LogWarning("The 'lotSave's Remain_Free_Times' is < 0."); return false; }
        if (lotSave.SpecialItemIndex < 0) { Debug.LogWarning("The 'lotSave's Remain_Free_Times' is < 0, you should init it at first."); return false; }
        if (lotSave.Today_Items == null || lotSave.Today_Items.Count == 0) { Debug.LogWarning("The 'lotSave's Today_Items' is null or empty, you should init it at first."); return false; }

        return true;
    }

    #endregion

    #region Defines
    
    private StoreLotteryData GetLotteryObjectAndData(int totalTimes, List<StoreLotteryData> items, int specialItemIndex, int maxChangableTimes = 11)
    {
        int index = GetLotteryObject(totalTimes, items, specialItemIndex, maxChangableTimes);
        if(index < 0){ return null; }
        return items[index];
    }
    private int GetLotteryObject(int totalTimes, List<StoreLotteryData> items, int specialItemIndex, int maxChangableTimes = 11)
    {
        if (!CheckLotteryItemList(totalTimes, items, specialItemIndex)) { return -1; }
        // Caps the odds row: with 15 paid spins and the default cap of 11, column Chance_11 is
        // used.
        totalTimes = Mathf.Min(totalTimes, maxChangableTimes);

        Type type = typeof(StoreLotteryData);
        // The column is read by reflection, so StoreLotteryData must have a public float field
        // with this name, which the casts below rely on.
        FieldInfo field = type.GetField("Chance_" + totalTimes);

        float othersTotal = 0f;
        for (int i = 0; i < items.Count; i++)
        {
            if (i == specialItemIndex) { continue; }
            othersTotal += (float)field.GetValue(items[i]);
        }
        // Gives the special item whatever the others leave: if they sum to 85, it gets 15. This
        // writes into the shared table entry itself.
        field.SetValue(items[specialItemIndex], 100f - othersTotal);

        float rand = UnityEngine.Random.value;//产生0-1之间的随机数
        float runningTotal = 0f;
        // Walks the running total of the chances. With chances 30, 50 and 20, the limits are 0.3,
        // 0.8 and 1.0, so a roll of 0.65 picks index 1; a roll of 1, or one that float rounding
        // leaves above the total, picks the last item.
        for (int i = 0; i < items.Count; i++)
        {
            runningTotal += (float)field.GetValue(items[i])/100;
            if (rand < runningTotal || i == items.Count - 1) { return i; }
        }
        Debug.LogWarning("Did not lottery any objects, there may be some unexpected errors."); return -1;
    }

    /// <summary>
    /// 收获结果
    /// </summary>
    public bool ReceiveLotteryedObject()
    {
        return ReceiveLotteryedObject(_result_obj);
    }
    private bool ReceiveLotteryedObject(StoreLotteryData resultObj)
    {
        // If the prize can be granted, it is shown and saved, and false tells the caller that no
        // replacement took place.
        bool success = Saver.Instance.ReceivePresent(resultObj.Object_ID, resultObj.Amount, false, true);
        if (success){
            ShowResult(resultObj.Object_ID, resultObj.Amount);
            Saver.Instance.Save();
            return false;
        }
        
        // Otherwise the replacement is granted, shown and saved, and true is returned whatever
        // this second grant reports.
        success = Saver.Instance.ReceivePresent(resultObj.Replace_ID, resultObj.Replace_Amount,false,true);

        ShowResult(resultObj.Replace_ID, resultObj.Replace_Amount);
        Saver.Instance.Save();
        resultObj = null;

        return true;
    }
    private void ShowResult(int id, int amount)
    {
        ItemPair item = new ItemPair { ID = id, Amount = amount };
        TipMessageManager.Instance.ShowResult(item);
        WealthUI.Instance.RefreshWealthUI();
    }
    #endregion

    #region Helps for Static

    /// <summary>
    /// Picks a random entry and redraws while curList already holds it, so the lists built from it
    /// have no duplicates.
    /// </summary>
    public static StoreLotteryData GetRandomData(List<StoreLotteryData> sourceList, List<StoreLotteryData> curList)
    {
        if (sourceList != null)
        { 
            StoreLotteryData data = sourceList[UnityEngine.Random.Range(0, sourceList.Count)];
            if (curList != null) { if (curList.Contains(data)) { return GetRandomData(sourceList, curList); } }

            return data;
        }
        Debug.LogError("The 'sourceList' can not be null."); return null;
    }
    private static List<StoreLotteryData> MakeRandomItemList(int type, int amount)
    {
        List<StoreLotteryData> dataList = StoreTableManager.GetLotteryDataList(type);
        List<StoreLotteryData> resList = new List<StoreLotteryData>();
        for (int i = 0; i < amount; i++)
        {
            StoreLotteryData data = GetRandomData(dataList, resList);
            resList.Add(data);
        }
        return resList;
    }

    /// <summary>
    /// 将给定的列表重新排列
    /// </summary>
    public static bool MakeRandom(List<StoreLotteryData> list)
    {
        if (list == null || list.Count == 0) { Debug.LogError("The 'list' is null or empty!"); return false; }
        if (list.Count > 1)
        {
            for (int i = 0; i < list.Count / 2; i++)
            {
                // Random.Range with ints excludes max, so with 9 items positions 0 to 3 are
                // swapped with positions 4 to 7, and the last item never moves.
                int changeIndex = UnityEngine.Random.Range(list.Count / 2, list.Count - 1);
         
                StoreLotteryData item = list[i];
                list[i] = list[changeIndex];
                list[changeIndex] = item;
            }
        }
        return true;
    }
    public static bool CheckLotteryItemList(int totalTimes, List<StoreLotteryData> items, int specialItemIndex)
    {
        if (items == null || items.Count == 0) { Debug.LogError("The 'items' mustn't be null or empty!"); return false; }

        if (totalTimes < 0) { Debug.LogError("The 'times' must be >= 0"); return false; }

        if (specialItemIndex < 0 || specialItemIndex >= items.Count)
        {
            specialItemIndex = items.Count - 1;
            Debug.LogError("The 'special Item Index' is out of range!");
            return false;
        }
        return true;
    }

    public static List<StoreLotteryData> RefreshLotteryItems(out int specialItemIndex)
    {
        return RefreshLotteryItems(out specialItemIndex, 2, 9, 1);
    }
    private static List<StoreLotteryData> RefreshLotteryItems(out int specialItemIndex, int type1_amount, int type2_amount, int type3_amount)
    {
        List<StoreLotteryData> type1_list = MakeRandomItemList(1, type1_amount); MakeRandom(type1_list);
        List<StoreLotteryData> type2_list = MakeRandomItemList(2, type2_amount); MakeRandom(type2_list);
        List<StoreLotteryData> type3_list = MakeRandomItemList(3, type3_amount); MakeRandom(type3_list);

        // Eleven slots: the 9 type-2 entries fill slots 0 to 8, and slots 9 and 10 start empty.
        StoreLotteryData[] preItems = new StoreLotteryData[type1_list.Count + type2_list.Count];
        for (int i = 0; i < type2_list.Count; i++)
        { preItems[i] = type2_list[i]; }
        
        // Gives each type-1 entry its own band of slots. With 11 slots and 2 entries, gap is 5, so
        // the first goes in 0 to 4 and the second in 5 to 9.
        int gap = preItems.Length / Mathf.Max(1, type1_list.Count);
        for (int i = 0; i < type1_list.Count; i++)
        {
            int targetIndex = UnityEngine.Random.Range(i * gap, (i + 1) * gap) % preItems.Length;
            if (preItems[targetIndex] == null) { preItems[targetIndex] = type1_list[i]; continue; }
            else
            {
                StoreLotteryData temp = preItems[targetIndex];
                preItems[targetIndex] = type1_list[i];
                for (int j = 0; j < preItems.Length; j++)
                {
                    // A displaced entry moves to the first empty slot; with 9 entries and 2 empty
                    // slots one is always free, so no entry is lost.
                    if (preItems[j] == null) { preItems[j] = temp; j = preItems.Length - 1; break; }
                }
            }
        }
        List<StoreLotteryData> resList = new List<StoreLotteryData>();
        resList.AddRange(preItems);

        //确定特殊物品
        StoreLotteryData specialData = type3_list[0];
        // Places the special item one or two slots after a randomly chosen type-2 entry.
        int selfIndex = resList.IndexOf(type2_list[UnityEngine.Random.Range(0, type2_list.Count)]);
        int bias = UnityEngine.Random.Range(1, 3);//下一格或者下下格

        // The modulo is by 12 because Insert accepts index 11, one past the end. selfIndex 10 with
        // bias 2 wraps to 0, which puts the special item first.
        specialItemIndex = (selfIndex + bias) % (resList.Count + 1);
        resList.Insert(specialItemIndex, specialData);
        
        return resList;
    }

    public static List<StoreLotteryData> CovertLotteryItemsTo(List<SLottery.TodayItem> today_items)
    {
        // Returns null on empty input; LoadLotteryItemSave reaches this only after
        // CheckLotterySave has rejected an empty list.
        if (today_items == null || today_items.Count == 0) { return null; }

        List<StoreLotteryData> items = new List<StoreLotteryData>();
        foreach (SLottery.TodayItem tItem in today_items)
        {
            // Each saved pair is looked up again in the store table by Type and Num.
            StoreLotteryData aItem = StoreTableManager.GetLotteryData(tItem.Type, tItem.Num);
            items.Add(aItem);
        }
        return items;
    }
    public static List<SLottery.TodayItem> CovertLotteryItemsFrom(List<StoreLotteryData> items)
    { 
        List<SLottery.TodayItem> today_items = new List<SLottery.TodayItem>();
        if (items != null && items.Count > 0)
        {
            foreach (StoreLotteryData aItem in items)
            {
                SLottery.TodayItem tItem = new SLottery.TodayItem { Type = aItem.Type, Num = aItem.Num };
                today_items.Add(tItem);
            }
        }
        return today_items;
    }

    private static void SaveLotteryItems(int freeTimes, List<StoreLotteryData> items, int specialItemIndex)
    {
        // Builds a whole new save record, so all three values are always written together.
        SLottery lotSave = new SLottery();
        lotSave.Remain_Free_Times = freeTimes;
        lotSave.Today_Items = CovertLotteryItemsFrom(items);
        lotSave.SpecialItemIndex = specialItemIndex;
        Saver.Instance.SetLotterySave(lotSave, true);
    }
    #endregion
}
