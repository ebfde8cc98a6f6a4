/*
 * Keeps the game's player save data on top of a key-value store obtained from OOFormSaver, exposed
 * through a single shared Saver instance. InitSave must run first: it prepares the save file and
 * then loads currency totals, per-id records for weapons, items, skins, pets and achievements, and
 * the equipped weapon, item and pet slots into memory. Per-id records are stored as JSON under
 * keys such as "Weapon_<id>". Unlock lists are stored as comma-joined id strings, and the lottery
 * uses its own "name:value;" text format. Setters write keys into the store, and only some of them
 * call Save afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;


/// <summary>
/// <para>游戏本地存档系统</para>
/// </summary>
public class Saver
{
    /// <summary>
    /// The key-value store behind every Get/Set call in this class; Save passes it saveName.
    /// </summary>
    private OOFormSaver saveUtil;
    /// <summary>
    /// File name given to InitSaveFile and to every Save call.
    /// </summary>
    public string saveName = "/6b21i24ad951d3ce8216b0806c133f7t.txt";
    /// <summary>
    /// Passed with saveName to InitSaveFile, which uses it to prepare the save file.
    /// </summary>
    public string initSavePath = "InitSaveFile/InitSave";

    /// <summary>
    /// While false, the opened and shown lists keep insertion order; when true, every append sorts
    /// the whole list ascending before it is written back.
    /// </summary>
    private bool shouldSortNewOpenedObjects = false;

    /// <summary>
    /// default amount: 1
    /// </summary>
    private const int DefaultUnlockedWeaponSlots = 1;
    /// <summary>
    /// max amount: 4
    /// </summary>
    private const int MaxWeaponSlot = 4;
    /// <summary>
    /// default amount: 1
    /// </summary>
    private const int DefaultUnlockedItemSlots = 1;
    /// <summary>
    /// max amount: 4
    /// </summary>
    private const int MaxItemSlot = 4;
    /// <summary>
    /// Holds only position 1, so ReadSelectedPetDic loads one pet slot and EquipPet always uses
    /// that slot.
    /// </summary>
    private List<int> _PetSelectPosList = new List<int> { 1 };

    /// <summary>
    /// Filled once by the Read*Dic methods, one entry per id in the matching GlobalVar list; they
    /// stay null until then, so Set*Save calls made before InitSave fail.
    /// </summary>
    private Dictionary<int, SWeapon>    WeaponsSaveDic      = null;
    private Dictionary<int, SItem>      ItemsSaveDic        = null;
    private Dictionary<int, SSkin>      SkinsSaveDic        = null;
    private Dictionary<int, SPet>       PetsSaveDic         = null;
    private Dictionary<int, SAchieve>   AchieveSaveDic      = null;
    /// <summary>
    /// Map an equip slot position (starting at 1) to the id stored there; 0 marks an empty slot.
    /// </summary>
    private Dictionary<int, int> SelectedWeaponDic = null;
    private Dictionary<int, int> SelectedItemDic = null;
    private Dictionary<int, int> SelectedPetDic = null;



    /// <summary>
    /// Private, so all access goes through Instance.
    /// </summary>
    private Saver(OOFormSaver save)
    {
        this.saveUtil = save;
    }

    /// <summary>
    /// Created when the class is first used and bound to OOFormSaver.Instance; nothing is read
    /// until InitSave is called.
    /// </summary>
    private static Saver instance = new Saver(OOFormSaver.Instance);
    public static Saver Instance
    {
        get { return instance; }
    }

    ////////////////////////
    /// user data in save
    ////////////////////////

    public List<int> WeaponUnlockSlotList
    {
        // Builds the positions 1..n from the stored slot count, capped at MaxWeaponSlot; for
        // example, a count of 3 gives [1, 2, 3], and a stored 6 still gives [1, 2, 3, 4].
        get
        {
            List<int> list = new List<int>();
            int unlockedAmount = Mathf.Min(this.GetWeaponSlotCount(), MaxWeaponSlot);
            for (int i = 1; i <= unlockedAmount; i++)
            {
                list.Add(i);
            }
            return list;
        }
    }

    public List<int> ItemUnlockSlotList
    {
        get
        {
            // Same as WeaponUnlockSlotList, but uses the item slot count and MaxItemSlot.
            List<int> list = new List<int>();
            int unlockedAmount = Mathf.Min(this.GetItemSlotCount(), MaxItemSlot);
            for (int i = 1; i <= unlockedAmount; i++)
            {
                list.Add(i);
            }
            return list;
        }
    }
    public List<int> PetSelectPosList
    {
        get { return this._PetSelectPosList; }
    }
    /// <summary>
    /// In-memory totals loaded by ReadSaveData and changed only through AddWealth, which writes all
    /// three back to the store.
    /// </summary>
    public int MyTotal_Gold { get; private set; }
    public int MyTotal_Jewel { get; private set; }
    public int MyTotal_Oil { get; private set; }
    /// <summary>
    /// Reads the store on every access instead of caching, so it reflects UnlockNewStage at once.
    /// </summary>
    public int UnlockedStageAmount { get { return this.GetUnlockedStageAmount(); } }

    /// <summary>
    /// init the saves 
    /// </summary>
    public void InitSave()
    {
        // init save file
        saveUtil.InitSaveFile(this.saveName, this.initSavePath);

        // read save data
        ReadSaveData();
    }

    /// <summary>
    /// save it
    /// </summary>
    public void Save()
    {
        // Writes the store's current contents to the file named by saveName; many setters call
        // this, and the rest leave it to a later call.
        saveUtil.Save(saveName);
    }

    //////////////////////////////////////////
    /// WEAPON 
    //////////////////////////////////////////

    public List<int> GetWeaponIDList()
    {
        List<int> weaponIdList = new List<int>();

        // Returns the ids in occupied weapon slots only, skipping 0 entries; SelectedWeaponDic
        // must already be loaded by InitSave or a Get/Equip call.
        foreach (KeyValuePair<int, int> item in SelectedWeaponDic)
        {
            if (item.Value > 0)
            {
                weaponIdList.Add(item.Value);
            }
        }
        return weaponIdList;
    }
    public Dictionary<int, int> GetRealSelectedWeaponDic()
    {
        // Copies only the occupied slots, keeping position keys; for example {1:105, 2:0} becomes
        // {1:105}.
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> item in SelectedWeaponDic)
        {
            if (item.Value > 0)
            {
                dict.Add(item.Key, item.Value);
            }
        }
        return dict;
    }

    //////////////////////////////////////////
    /// ITEM 
    //////////////////////////////////////////

    public List<int> GetItemIDList()
    {
        List<int> itemIdList = new List<int>();

        // Item counterpart of GetWeaponIDList, with the same rule of skipping 0 entries.
        foreach (KeyValuePair<int, int> item in SelectedItemDic)
        {
            if (item.Value > 0)
            {
                itemIdList.Add(item.Value);
            }
        }
        return itemIdList;
    }
    public Dictionary<int, int> GetRealSelectedItemDic()
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> item in SelectedItemDic)
        {
            if (item.Value > 0)
            {
                dict.Add(item.Key, item.Value);
            }
        }
        return dict;
    }

    //////////////////////////////////////////
    /// PET 
    //////////////////////////////////////////

    public int GetSelectedPetID()
    {
        // Shortcut for the pet in position 1, the only pet position defined.
        return this.GetSelectedPetID(1);
    }

    #region SAVE DATA OPERATE...

    /// <summary>
    /// Loads the three currency totals first, then the per-id record dictionaries, then the
    /// equipped slot maps; the weapon and item slot maps depend on the stored slot counts.
    /// </summary>
    private void ReadSaveData()
    {
        // 读取 总资源
        MyTotal_Gold = GetWealthValue(WealthType.Gold);
        MyTotal_Jewel = GetWealthValue(WealthType.Jewel);
        MyTotal_Oil = GetWealthValue(WealthType.Oil);

        this.ReadWeaponDic();
        this.ReadItemInfoDic();
        this.ReadSkinInfoDic();
        this.ReadPetInfoDic();
        this.ReadAchievementDic();

        this.ReadSelectedWeaponDic();
        this.ReadSelectedItemDic();
        this.ReadSelectedPetDic();
    }

    private int GetWealthValue(WealthType type, int defaultValue = 0)
    {
        // The key is built from the enum name, for example "MyTotal_Gold", and matches the literal
        // keys used in SaveWealthValue.
        return saveUtil.GetInt("MyTotal_" + type.ToString(), defaultValue);
    }

    /// <summary>
    /// Adds the value to the matching total with no lower or upper bound, so a large cost can drive
    /// a total negative. An unknown type only logs an error, but all three totals are still written
    /// back.
    /// </summary>
    public void AddWealth(WealthType wealthType, int value, bool saveNow = false)
    {
        if (wealthType == WealthType.Gold)
        {
            this.MyTotal_Gold += value;
        }
        else if (wealthType == WealthType.Jewel)
        {
            this.MyTotal_Jewel += value;
        }
        else if (wealthType == WealthType.Oil)
        {
            this.MyTotal_Oil += value;
        }
        else
        {
            UnityEngine.Debug.LogError("Unknowed Wealth Type.");
        }

        this.SaveWealthValue(saveNow);
    }

    public void CostWealth(WealthType wealthType, int price, bool saveNow = false)
    {
        // The price's sign is dropped before it is negated, so a price of 50 or of -50 both
        // subtract 50.
        this.AddWealth(wealthType, -(Mathf.Abs(price)), saveNow);
    }

    private void SaveWealthValue(bool saveNow)
    {
        // Writes all three totals on every change, not just the one that changed, so the store
        // always matches the in-memory values.
        saveUtil.SetInt("MyTotal_Gold", MyTotal_Gold);
        saveUtil.SetInt("MyTotal_Jewel", MyTotal_Jewel);
        saveUtil.SetInt("MyTotal_Oil", MyTotal_Oil);
        if (saveNow)
        {
            Save();
        }
    }

    /// <summary>
    /// Falls back to 1 when the key is missing, so a new save starts with one stage unlocked.
    /// </summary>
    private int GetUnlockedStageAmount()
    {
        // 第一次进入游戏， 默认有一个地图解锁
        return saveUtil.GetInt("UnlockedStageAmount", 1);
    }

    /// <summary>
    /// Reads the stored count, adds one and writes it back; it does not call Save itself.
    /// </summary>
    public void UnlockNewStage()
    {
        int stageAmountSaved = this.GetUnlockedStageAmount();
        stageAmountSaved += 1;
        this.SaveUnlockedStageAmount(stageAmountSaved);
    }

    private void SaveUnlockedStageAmount(int amount)
    {
        saveUtil.SetInt("UnlockedStageAmount", amount);
    }
    public int GetShipStopArea()
    {
        // Defaults to area 1; SetShipStopArea writes the area and calls Save.
        return saveUtil.GetInt("ShipStopArea", 1);
    }
    public void SetShipStopArea(int area)
    {
        saveUtil.SetInt("ShipStopArea", area);
        this.Save();
    }
    public List<int> GetOpenedWeaponIds()
    {
        // An empty or missing string logs an error and returns null rather than an empty list, so
        // callers must check for null.
        string strSave = saveUtil.GetString("OpenedWeaponIDList", string.Empty);
        if (strSave.Equals(string.Empty))
        {
            UnityEngine.Debug.LogError("Can not find the 'OpenedWeaponIDList', check the save file!");
            return null;
        }
        return StringToList(strSave);
    }
    public void AddNewOpenedWeapon(int weaponID)
    {
        // Refuses a null list and an id that is already present, in both cases logging an error
        // and changing nothing; otherwise it appends the id and writes the list back without
        // calling Save.
        List<int> weaponIDList = this.GetOpenedWeaponIds();
        if (null == weaponIDList)
        {
            UnityEngine.Debug.LogError("Can not get Opened Weapon Id List!");
            return;
        }

        if (weaponIDList.Contains(weaponID))
        {
            UnityEngine.Debug.LogError("The 'weaponID' has opened yet!");
            return;
        }

        weaponIDList.Add(weaponID);
        if (this.shouldSortNewOpenedObjects)
        {
            weaponIDList.Sort();
        }

        this.saveUtil.SetString("OpenedWeaponIDList", this.ListToString(weaponIDList));
    }
    /// <summary>
    /// Appends the whole list as given, without checking for ids already present, so repeated ids
    /// can end up stored more than once.
    /// </summary>
    public void AddNewOpenedWeapon(List<int> targetList)
    {
        if (null == targetList || targetList.Count == 0)
        {
            UnityEngine.Debug.LogError("Fuck, the 'targetlist' can not be null or empty!");
            return;
        }

        // Relies on the stored list being present, because GetOpenedWeaponIds returns null when it
        // is missing.
        List<int> weaponIdList = this.GetOpenedWeaponIds();
        weaponIdList.AddRange(targetList);
        if (this.shouldSortNewOpenedObjects)
        {
            weaponIdList.Sort();
        }

        saveUtil.SetString("OpenedWeaponIDList", this.ListToString(weaponIdList));
    }


    /// <summary>
    /// Item version of the opened-id list under "OpenedItemIDList", with the same null-on-missing
    /// rule.
    /// </summary>
    public List<int> GetOpenedItemIds()
    {
        string strSave = saveUtil.GetString("OpenedItemIDList", string.Empty);
        if (strSave.Equals(string.Empty))
        {
            UnityEngine.Debug.LogError("Can not find the 'OpenedItemIDList', check the save file!");
            return null;
        }
        return StringToList(strSave);
    }
    /// <summary>
    /// Same rules as the single-id AddNewOpenedWeapon, applied to item ids.
    /// </summary>
    public void AddNewOpenedItem(int itemID)
    {
        List<int> itemIDList = this.GetOpenedItemIds();
        if (null == itemIDList)
        {
            UnityEngine.Debug.LogError("Can not get Opened Item Id List!");
            return;
        }

        if (itemIDList.Contains(itemID))
        {
            UnityEngine.Debug.LogError("The 'itemID' has opened yet!");
            return;
        }

        itemIDList.Add(itemID);
        if (this.shouldSortNewOpenedObjects)
        {
            itemIDList.Sort();
        }

        this.saveUtil.SetString("OpenedItemIDList", this.ListToString(itemIDList));
    }
    /// <summary>
    /// Appends without checking for duplicates, as the weapon list overload does.
    /// </summary>
    public void AddNewOpenedItem(List<int> targetList)
    {
        if (null == targetList || targetList.Count == 0)
        {
            UnityEngine.Debug.LogError("Fuck, the 'targetlist' can not be null or empty!");
            return;
        }

        List<int> itemIdList = this.GetOpenedItemIds();
        itemIdList.AddRange(targetList);
        if (this.shouldSortNewOpenedObjects)
        {
            itemIdList.Sort();
        }

        this.saveUtil.SetString("OpenedItemIDList", this.ListToString(itemIdList));
    }

    /// <summary>
    /// Skin version of the opened-id list under "OpenedSkinIDList".
    /// </summary>
    public List<int> GetOpenedSkinIds()
    {
        string strSave = saveUtil.GetString("OpenedSkinIDList", string.Empty);
        if (strSave.Equals(string.Empty))
        {
            UnityEngine.Debug.LogError("Can not find the 'OpenedSkinIDList', check the save file!");
            return null;
        }
        return StringToList(strSave);
    }
    /// <summary>
    /// Rejects duplicate skin ids and does not call Save.
    /// </summary>
    public void AddNewOpenedSkin(int skinID)
    {
        List<int> skinIdList = this.GetOpenedSkinIds();
        if (null == skinIdList)
        {
            UnityEngine.Debug.LogError("Can not get Opened Skin Id List!");
            return;
        }

        if (skinIdList.Contains(skinID))
        {
            UnityEngine.Debug.LogError("The 'skinID' has opened yet!");
            return;
        }

        skinIdList.Add(skinID);
        if (this.shouldSortNewOpenedObjects)
        {
            skinIdList.Sort();
        }

        this.saveUtil.SetString("OpenedSkinIDList", this.ListToString(skinIdList));
    }
    public void AddNewOpenedSkin(List<int> targetList)
    {
        if (null == targetList || targetList.Count == 0)
        {
            UnityEngine.Debug.LogError("Fuck, the 'targetlist' can not be null or empty!");
            return;
        }

        List<int> skinIdList = this.GetOpenedSkinIds();
        skinIdList.AddRange(targetList);
        if (this.shouldSortNewOpenedObjects)
        {
            skinIdList.Sort();
        }

        this.saveUtil.SetString("OpenedSkinIDList", this.ListToString(skinIdList));
    }


    /// <summary>
    /// Pet version of the opened-id list under "OpenedPetIDList".
    /// </summary>
    public List<int> GetOpenedPetIds()
    {
        string strSave = saveUtil.GetString("OpenedPetIDList", string.Empty);
        if (strSave.Equals(string.Empty))
        {
            UnityEngine.Debug.LogError("Can not find the 'OpenedPetIDList', check the save file!");
            return null;
        }
        return this.StringToList(strSave);
    }
    /// <summary>
    /// Rejects duplicate pet ids; a missing list logs the skin wording but aborts the same way.
    /// </summary>
    public void AddNewOpenedPet(int petId)
    {
        List<int> petIdList = this.GetOpenedPetIds();
        if (null == petIdList)
        {
            UnityEngine.Debug.LogError("Can not get Opened Skin Id List!");
            return;
        }

        if (petIdList.Contains(petId))
        {
            UnityEngine.Debug.LogError("The 'petId' has opened yet!");
            return;
        }

        petIdList.Add(petId);
        if (this.shouldSortNewOpenedObjects)
        {
            petIdList.Sort();
        }

        this.saveUtil.SetString("OpenedPetIDList", this.ListToString(petIdList));
    }
    public void AddNewOpenedPet(List<int> targetList)
    {
        if (null == targetList || targetList.Count == 0)
        {
            UnityEngine.Debug.LogError("Fuck, the 'targetlist' can not be null or empty!");
            return;
        }

        List<int> petIdList = this.GetOpenedPetIds();
        petIdList.AddRange(targetList);
        if (this.shouldSortNewOpenedObjects)
        {
            petIdList.Sort();
        }

        this.saveUtil.SetString("OpenedPetIDList", this.ListToString(petIdList));
    }


    /// <summary>
    /// 打开的物品，在游戏中需要被弹出提示解锁了新物品（比如武器Id 100以上, ... ）
    /// </summary>
    public List<int> GetShownOpenedObjectList()
    {
        // Unlike the opened-id getters, this returns an empty list when the key is missing, so
        // AddNewShownOpenedObject can append to it directly.
        string strSave = saveUtil.GetString("ShownOpenedObjectList", string.Empty);
        if (strSave.Equals(string.Empty))
        {
            UnityEngine.Debug.LogError("Can not find the 'ShownOpenedObjectList', check the save file!");
            return new List<int>();
        }
        return StringToList(strSave);
    }
    /// <summary>
    /// Wraps the id in a one-element list so both overloads share the append path.
    /// </summary>
    public void AddNewShownOpenedObject(int objId)
    {
        List<int> list = new List<int>();
        list.Add(objId);
        this.AddNewShownOpenedObject(list);
    }
    public void AddNewShownOpenedObject(List<int> targetList)
    {
        if (null == targetList || targetList.Count == 0)
        {
            UnityEngine.Debug.LogWarning("Fuck, the 'targetlist' can not be null or empty!");
            return;
        }

        // The list is not checked for duplicates before appending, and the result is written
        // without calling Save.
        List<int> shownOpenedObjList = this.GetShownOpenedObjectList();
        shownOpenedObjList.AddRange(targetList);
        if (this.shouldSortNewOpenedObjects)
        {
            shownOpenedObjList.Sort();
        }

        this.saveUtil.SetString("ShownOpenedObjectList", this.ListToString(shownOpenedObjList));
    }


    /// <summary>
    /// 已经解锁已经在商城中显示的物品
    /// </summary>
    public List<int> GetOpenedObjectsAndShownInStore()
    {
        // When the store key is missing, it is seeded with a copy of the shown-opened list, and
        // that list is returned; later calls read the stored value.
        string strSave = saveUtil.GetString("UnlockedObjectsAndShownInStore", string.Empty);
        if (strSave.Equals(string.Empty))
        {
            List<int> shownList = this.GetShownOpenedObjectList();
            this.saveUtil.SetString("UnlockedObjectsAndShownInStore", this.ListToString(shownList));
            return shownList;
        }
        return StringToList(strSave);
    }
    public void AddNewShownOpenedObjectInStore(int objId)
    {
        List<int> list = new List<int>();
        list.Add(objId);
        this.AddNewShownOpenedObjectInStore(list);
    }
    public void AddNewShownOpenedObjectInStore(List<int> targetList)
    {
        if (null == targetList || targetList.Count == 0)
        {
            // Unlike the other list appenders, this returns silently on a null or empty list.
            return;
        }

        List<int> list = this.GetOpenedObjectsAndShownInStore();
        list.AddRange(targetList);
        if (this.shouldSortNewOpenedObjects)
        {
            list.Sort();
        }

        this.saveUtil.SetString("UnlockedObjectsAndShownInStore", this.ListToString(list));

        // Calls Save immediately, unlike AddNewShownOpenedObject.
        this.Save();
    }



    /// <summary>
    /// 将字符串解析为 int 列表
    /// </summary>
    private List<int> StringToList(string str)
    {
        // Splits on commas and keeps only the parts that parse as int, so "3,,x,9" gives [3, 9];
        // null or empty input gives an empty list.
        List<int> list = new List<int>();
        if (!string.IsNullOrEmpty(str))
        {
            string[] items = str.Split(new char[] { ',' });
            for (int i = 0; i < items.Length; i++)
            {
                int value = 0;
                if (int.TryParse(items[i], out value))
                {
                    list.Add(value);
                }
            }
        }
        return list;
    }
    private string ListToString(List<int> list)
    {
        if (null == list || list.Count == 0)
        {
            return string.Empty;
        }

        // Joins with commas and no trailing separator, so [3, 7, 9] becomes "3,7,9"; a null or
        // empty list gives an empty string, which the opened-id getters then treat as missing.
        string result = string.Empty + list[0];
        for (int i = 1; i < list.Count; i++)
        {
            result += "," + list[i];
        }
        return result;
    }



    /// <summary>
    /// Runs its body only once. It reads "Weapon_&lt;id&gt;" for every id in GlobalVar.WeaponIdList
    /// and deserializes each value as JSON.
    /// </summary>
    private void ReadWeaponDic()
    {
        if (null == WeaponsSaveDic)
        {
            WeaponsSaveDic = new Dictionary<int, SWeapon>();
            List<int> idList = GlobalVar.WeaponIdList;
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                string saveString = saveUtil.GetString("Weapon_" + id, string.Empty);
                SWeapon s = this.GetSTypeFromString<SWeapon>(saveString);
                WeaponsSaveDic[id] = s;
            }
        }
    }
    /// <summary>
    /// Ensures the dictionary is loaded first; an id not in GlobalVar.WeaponIdList logs an error
    /// and returns null.
    /// </summary>
    public SWeapon GetWeaponSave(int id)
    {
        ReadWeaponDic();
        if (WeaponsSaveDic.ContainsKey(id))
            return WeaponsSaveDic[id];
        UnityEngine.Debug.LogError("the id may be out of range...");
        return null;
    }
    /// <summary>
    /// Replaces the cached record and writes it as JSON to the store; it does not call Save, so
    /// ReceivePresent calls Save separately.
    /// </summary>
    public void SetWeaponSave(int id, SWeapon newWeapon)
    {
        // 修改之后的weapon 覆盖原来的weapon
        WeaponsSaveDic[id] = newWeapon;

        // 将修改的新数据存储到 mono 本地存储系统
        this.SaveWeapon(id);
    }
    /// <summary>
    /// Serializes the cached record for the id; the id must already be a key in WeaponsSaveDic.
    /// </summary>
    private void SaveWeapon(int id)
    {
        SWeapon s = WeaponsSaveDic[id];
        string saveString = this.CovertToSaveString(s);
        saveUtil.SetString("Weapon_" + id, saveString);
    }

    /// <summary>
    /// Item version of ReadWeaponDic, using "Item_&lt;id&gt;" keys and GlobalVar.ItemIdList.
    /// </summary>
    private void ReadItemInfoDic()
    {
        if (null == ItemsSaveDic)
        {
            ItemsSaveDic = new Dictionary<int, SItem>();

            string saveString = string.Empty;
            List<int> idList = GlobalVar.ItemIdList;
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                saveString = saveUtil.GetString("Item_" + id, string.Empty);
                SItem s = this.GetSTypeFromString<SItem>(saveString);
                ItemsSaveDic[id] = s;
            }
        }
    }
    /// <summary>
    /// Returns null and logs an error for ids outside GlobalVar.ItemIdList.
    /// </summary>
    public SItem GetItemSave(int id)
    {
        ReadItemInfoDic();
        if (ItemsSaveDic.ContainsKey(id))
            return ItemsSaveDic[id];
        UnityEngine.Debug.LogError("the id may be out of range...");
        return null;
    }
    /// <summary>
    /// Overwrites the cached item and writes its JSON under "Item_&lt;id&gt;" without calling Save.
    /// </summary>
    public void SetItemSave(int id, SItem newItem)
    {
        // 修改之后的 Item 覆盖原来的 Item
        ItemsSaveDic[id] = newItem;

        // 将修改的新数据存储到 mono 本地存储系统
        this.SaveItem(id);
    }
    private void SaveItem(int id)
    {
        string saveString = this.CovertToSaveString(this.ItemsSaveDic[id]);
        saveUtil.SetString("Item_" + id, saveString);
    }

    /// <summary>
    /// Skin version of ReadWeaponDic, using "Skin_&lt;id&gt;" keys and GlobalVar.SkinIdList.
    /// </summary>
    private void ReadSkinInfoDic()
    {
        if (null == SkinsSaveDic)
        {
            SkinsSaveDic = new Dictionary<int, SSkin>();

            string saveString = string.Empty;
            List<int> idList = GlobalVar.SkinIdList;
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                saveString = saveUtil.GetString("Skin_" + id, string.Empty);
                SSkin s = this.GetSTypeFromString<SSkin>(saveString);
                SkinsSaveDic[id] = s;
            }
        }
    }
    public SSkin GetSkinSave(int id)
    {
        ReadSkinInfoDic();
        if (SkinsSaveDic.ContainsKey(id))
            return SkinsSaveDic[id];
        UnityEngine.Debug.LogError("the id may be out of range...");
        return null;
    }
    /// <summary>
    /// Overwrites the cached skin record and writes it to the store without calling Save.
    /// </summary>
    public void SetSkinSave(int id, SSkin newSkin)
    {
        // 修改之后的 Item 覆盖原来的 Item
        SkinsSaveDic[id] = newSkin;

        // 将修改的新数据存储到 mono 本地存储系统
        this.SaveSkin(id);
    }
    private void SaveSkin(int id)
    {
        string saveString = this.CovertToSaveString(this.SkinsSaveDic[id]);
        saveUtil.SetString("Skin_" + id, saveString);
    }

    /// <summary>
    /// Pet version of ReadWeaponDic, using "Pet_&lt;id&gt;" keys and GlobalVar.PetIdList.
    /// </summary>
    private void ReadPetInfoDic()
    {
        if (null == PetsSaveDic)
        {
            PetsSaveDic = new Dictionary<int, SPet>();

            List<int> idList = GlobalVar.PetIdList;
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                string saveString = saveUtil.GetString("Pet_" + id, string.Empty);
                SPet s = this.GetSTypeFromString<SPet>(saveString);
                PetsSaveDic[id] = s;
            }
        }
    }
    public SPet GetPetSave(int id)
    {
        ReadPetInfoDic();
        if (PetsSaveDic.ContainsKey(id))
            return PetsSaveDic[id];
        UnityEngine.Debug.LogError("the id may be out of range...");
        return null;
    }
    /// <summary>
    /// Overwrites the cached pet record and writes it to the store without calling Save.
    /// </summary>
    public void SetPetSave(int id, SPet newPet)
    {
        // 修改之后的 Item 覆盖原来的 Item
        PetsSaveDic[id] = newPet;

        // 将修改的新数据存储到 mono 本地存储系统
        this.SavePet(id);
    }
    private void SavePet(int id)
    {
        string saveString = this.CovertToSaveString(this.PetsSaveDic[id]);
        saveUtil.SetString("Pet_" + id, saveString);
    }

    /// <summary>
    /// Achievement version of ReadWeaponDic, using "Achievement_&lt;id&gt;" keys and
    /// GlobalVar.AchieveIdList.
    /// </summary>
    private void ReadAchievementDic()
    {
        if (null == AchieveSaveDic)
        {
            AchieveSaveDic = new Dictionary<int, SAchieve>();

            List<int> idList = GlobalVar.AchieveIdList;
            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];
                string saveString = saveUtil.GetString("Achievement_" + id, string.Empty);
                SAchieve s = this.GetSTypeFromString<SAchieve>(saveString);
                AchieveSaveDic[id] = s;
            }
        }
    }
    public SAchieve GetAchievementSave(int id)
    {
        ReadAchievementDic();
        if (AchieveSaveDic.ContainsKey(id))
            return AchieveSaveDic[id];
        UnityEngine.Debug.LogError("the achievement id is out of range...");
        return null;
    }

    /// <summary>
    /// Overwrites the cached achievement record and writes it to the store without calling Save.
    /// </summary>
    public void SetAchievementSave(int id, SAchieve newSave)
    {
        // 修改之后的 Item 覆盖原来的 Item
        this.AchieveSaveDic[id] = newSave;

        // 将修改的新数据存储到 mono 本地存储系统
        this.SaveAchievement(id);
    }
    private void SaveAchievement(int id)
    {
        string saveString = this.CovertToSaveString(this.AchieveSaveDic[id]);
        saveUtil.SetString("Achievement_" + id, saveString);
    }
    /// <summary>
    /// Counts achievements whose bonus has been received, not merely completed; ids with no record
    /// are skipped.
    /// </summary>
    public int GetFinishedAchieveAmount()
    {
        int num = 0;
        List<int> achieveList = GlobalVar.AchieveIdList;
        foreach (int id in achieveList)
        {
            SAchieve save = this.GetAchievementSave(id);
            if (null != save && save.HasReceivedBonus)
            {
                num++;
            }
        }
        return num;
    }

    public SDailyReward GetDailyRewardSave()
    {
        // Not cached: each call deserializes a fresh object from the "DailyReward" JSON, so
        // callers must pass changes to SetDailyRewardSave.
        string saveStr = saveUtil.GetString("DailyReward", string.Empty);
        return this.GetSTypeFromString<SDailyReward>(saveStr);
    }
    /// <summary>
    /// Writes the JSON to the store without calling Save.
    /// </summary>
    public void SetDailyRewardSave(SDailyReward newSave)
    {
        this.SaveDailyReward(newSave);
    }
    private void SaveDailyReward(SDailyReward newSave)
    {
        string saveStr = this.CovertToSaveString(newSave);
        saveUtil.SetString("DailyReward", saveStr);
    }


    #region SAVE LOTTERY TEMP

    // lottery save 
    public SLottery GetLotterySave(int type = 1)
    {
        // Parses "LotterySave" on every call with the custom text format; a missing or malformed
        // value gives null.
        string saveStr = saveUtil.GetString("LotterySave", string.Empty);
        return this.GetSLotteryFromString(saveStr);
    }
    // set lottery 相关
    public void SetLotteryRemainTimes(int times)
    {
        // Negative counts are clamped to 0 before storing.
        if (times < 0)
        {
            times = 0;
        }
        SLottery slottery = this.GetLotterySave(1);
        // When no lottery save can be parsed, nothing is written.
        if (null != slottery)
        {
            slottery.Remain_Free_Times = times;
            this.SetLotterySave(slottery);
        }
    }
    /// <summary>
    /// Replaces the whole item list on the parsed save and writes it back through SetLotterySave,
    /// which calls Save by default.
    /// </summary>
    public void SetLotteryTodayItems(List<SLottery.TodayItem> items)
    {
        SLottery slottery = this.GetLotterySave(1);
        if (null != slottery)
        {
            slottery.Today_Items = items;
            this.SetLotterySave(slottery);
        }
    }
    // set lottery save new 
    public void SetLotterySave(SLottery newSave, bool saveNow = true)
    {
        // saveNow defaults to true here, unlike the wealth and record setters.
        string saveStr = this.CovertSLotteryToString(newSave);
        saveUtil.SetString("LotterySave", saveStr);
        if (saveNow)
        {
            this.Save();
        }
    }

    /// <summary>
    /// Builds "Remain_Free_Times:&lt;n&gt;;Today_Items:&lt;codes&gt;;SpecialItemIndex:&lt;i&gt;".
    /// Each item code is the Type digits followed at once by the Num digits. For example, Remain 2
    /// with items (1,5) and (2,10) and index 1 gives
    /// "Remain_Free_Times:2;Today_Items:15,210;SpecialItemIndex:1". A null save gives an empty
    /// string.
    /// </summary>
    private string CovertSLotteryToString(SLottery lsave)
    {
        string save = string.Empty;
        if (null != lsave)
        {
            save += "Remain_Free_Times";
            save += ":";
            save += lsave.Remain_Free_Times.ToString();
            save += ";";
            save += "Today_Items";
            save += ":";
            if (null != lsave.Today_Items && lsave.Today_Items.Count > 0)
            {
                // Writes a comma after every item but the last, then writes the last one without a
                // separator.
                for (int i = 0; i < lsave.Today_Items.Count - 1; i++)
                {
                    save += lsave.Today_Items[i].Type.ToString();
                    save += lsave.Today_Items[i].Num.ToString();
                    save += ",";
                }
                save += lsave.Today_Items[lsave.Today_Items.Count - 1].Type.ToString();
                save += lsave.Today_Items[lsave.Today_Items.Count - 1].Num.ToString();
            }
            else
            {
                // A single space keeps the field non-empty for an empty list; the reader trims it
                // away and finds no codes.
                save += " ";
            }

            save += ";";
            save += "SpecialItemIndex";
            save += ":";
            save += lsave.SpecialItemIndex.ToString();
        }
        return save;
    }

    private SLottery GetSLotteryFromString(string saveStr)
    {
        if (!string.IsNullOrEmpty(saveStr))
        {
            // Needs at least the three sections in writer order; fewer logs a warning and returns
            // null.
            var parts = saveStr.Trim().Split(new char[] { ';' });
            if (parts.Length < 3)
            {
                Debug.LogWarning("Can not get the lottery save infos!, May be the save was not initialized.");
                return null;
            }
            SLottery save = new SLottery();

            /// ------------------ Remain Times ------------------

            string timesPart = parts[0];
            var timesPair = timesPart.Split(new char[] { ':' });
            int remainTimes = 0;
            // TryParse sets the value to 0 when the text after the colon is not a number.
            int.TryParse(timesPair[1], out remainTimes);
            save.Remain_Free_Times = remainTimes;

            /// ------------------ Today Items ------------------

            string itemsPart = parts[1];
            var itemsPair = itemsPart.Split(new char[] { ':' });
            // Trimming and RemoveEmptyEntries turn the " " placeholder into zero codes, leaving
            // Today_Items as SLottery's default.
            var itemCodes = itemsPair[1].Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (itemCodes.Length > 0)
            {
                List<SLottery.TodayItem> list = new List<SLottery.TodayItem>();
                foreach (var code in itemCodes)
                {
                    // Only the first character is read as Type and the rest as Num, so "210" reads
                    // back as Type 2, Num 10; a round trip works only when Type is a single digit.
                    string typeStr = code.Substring(0, 1);
                    int type = 0;
                    int.TryParse(typeStr, out type);
                    string numStr = code.Substring(1, code.Length - 1);
                    int num = 0;
                    int.TryParse(numStr, out num);
                    SLottery.TodayItem item = new SLottery.TodayItem
                    {
                        Type = type,
                        Num = num, 
                    };
                    list.Add(item);
                }
                save.Today_Items = list;
            }

            /// ------------------ special item index ------------------

            string indexPart = parts[2];
            var indexPair = indexPart.Split(new char[] { ':' });
            int specialIndex = -1;
            int.TryParse(indexPair[1], out specialIndex);
            save.SpecialItemIndex = specialIndex;

            return save;
        }

        return null;
    }


    #endregion

    /// <summary>
    /// Defaults to 0; SetTotalLotteryTimes writes the value and calls Save at once.
    /// </summary>
    public int GetTotalLotteryTimes()
    {
        return saveUtil.GetInt("TotalLotteryTimes", 0);
    }

    public void SetTotalLotteryTimes(int value)
    {
        this.saveUtil.SetInt("TotalLotteryTimes", value);

        this.Save();
    }

    public int GetSelectedSkinID()
    {
        // Falls back to skin id 301 when no skin has been chosen; SetSelectedSkin saves
        // immediately.
        return saveUtil.GetInt("Selected_Skin_ID", 301);
    }
    public void SetSelectedSkin(int skinID)
    {
        saveUtil.SetInt("Selected_Skin_ID", skinID);
        this.Save();
    }

    /// <summary>
    /// Cached after the first load: each position in PetSelectPosList maps to the id stored under
    /// "Selected_Pet_Pos_&lt;pos&gt;", or 0 when empty.
    /// </summary>
    private void ReadSelectedPetDic()
    {
        if (null == SelectedPetDic)
        {
            SelectedPetDic = new Dictionary<int, int>();

            List<int> posIdList = this.PetSelectPosList;
            for (int i = 0; i < posIdList.Count; i++)
            {
                int thePos = posIdList[i];
                int petId = saveUtil.GetInt("Selected_Pet_Pos_" + thePos, 0);
                SelectedPetDic[thePos] = petId;
            }
        }
    }

    /// <summary>
    /// Returns the first position holding the pet id, or -1 when it is not equipped.
    /// </summary>
    public int GetSelectedPetPos(int petID)
    {
        ReadSelectedPetDic();

        foreach (var item in SelectedPetDic)
        {
            if (item.Value == petID)
            {
                return item.Key;
            }
        }
        return -1;
    }

    /// <summary>
    /// Logs an error and returns 0, the empty marker, for a position that is not defined.
    /// </summary>
    public int GetSelectedPetID(int petPos)
    {
        ReadSelectedPetDic();
        if (SelectedPetDic.ContainsKey(petPos))
            return SelectedPetDic[petPos];
        UnityEngine.Debug.LogError("the pos is out of range...");
        return 0;
    }
    /// <param name="petPos">宠物的位置</param>
    public void EquipPet(int petID, int petPos = -1)
    {
        // The passed position is replaced by the first entry of PetSelectPosList, so every equip
        // targets position 1.
        petPos = this.PetSelectPosList[0];

        // 如果此位置原来有装备
        if (SelectedPetDic.ContainsKey(petPos))
        {
            SelectedPetDic[petPos] = petID;
        }
        this.SetSelectedPet(petPos);
    }
    /// <param name="petPos">传的是当前要卸载的宠物的id, 而不是要卸载的那个pos上的那个宠物的Id</param>
    public void UnloadPet(int petID, int petPos = -1)
    {
        // With no position given, the pet's current slot is looked up; -1 from the lookup is not a
        // key, so nothing changes.
        if (-1 == petPos)
        {
            petPos = this.GetSelectedPetPos(petID);
        }

        if (SelectedPetDic.ContainsKey(petPos))
        {
            SelectedPetDic[petPos] = 0;
            this.SetSelectedPet(petPos);
        }
    }

    /// <summary>
    /// Writes the slot's id under "Selected_Pet_Pos_&lt;pos&gt;" and saves immediately.
    /// </summary>
    private void SetSelectedPet(int petPos)
    {
        saveUtil.SetInt("Selected_Pet_Pos_" + petPos, SelectedPetDic[petPos]);
        this.Save();
    }

    /// <summary>
    /// Unlike the pet map, this is rebuilt from the store on every call, so it follows the current
    /// weapon slot count; slots beyond the count are not loaded.
    /// </summary>
    private void ReadSelectedWeaponDic()
    {
        SelectedWeaponDic = new Dictionary<int, int>();

        List<int> posIdList = this.WeaponUnlockSlotList;
        for (int i = 0; i < posIdList.Count; i++)
        {
            int thePos = posIdList[i];
            int weaponId = saveUtil.GetInt("Selected_Weapon_Pos_" + thePos, 0);
            SelectedWeaponDic[thePos] = weaponId;
        }
    }
    /// <summary>
    /// Reloads the map, then returns 0 for positions outside the unlocked range.
    /// </summary>
    public int GetSelectedWeaponID(int weaponPos)
    {
        ReadSelectedWeaponDic();
        if (SelectedWeaponDic.ContainsKey(weaponPos))
            return SelectedWeaponDic[weaponPos];
        return 0;
    }
    /// <summary>
    /// Reloads the map and returns the first slot holding the id, or -1.
    /// </summary>
    public int GetSelectedWeaponPos(int weaponID)
    {
        ReadSelectedWeaponDic();

        foreach (var item in SelectedWeaponDic)
        {
            if (item.Value == weaponID)
            {
                return item.Key;
            }
        }
        return -1;
    }
    public void EquipWeapon(int weaponID, int weaponPos = -1)
    {
        if (weaponPos == -1)
        {
            // Looking up id 0 finds the first empty slot; if every slot is filled, the result is
            // -1 and the ContainsKey check below skips the equip.
            weaponPos = this.GetSelectedWeaponPos(0);
        }

        if (SelectedWeaponDic.ContainsKey(weaponPos))
        {
            SelectedWeaponDic[weaponPos] = weaponID;
            this.SaveSelectedWeapon(weaponPos);
        }
    }
    /// <param name="weaponPos">传的是当前要卸载的武器的id, 而不是要卸载的那个pos上的那个武器的Id</param>
    public void UnloadWeapon(int weaponID, int weaponPos = -1)
    {
        // With no position given, the weapon's current slot is found and set to 0; the store is
        // updated but Save is not called.
        if (-1 == weaponPos)
        {
            weaponPos = this.GetSelectedWeaponPos(weaponID);
        }
        if (SelectedWeaponDic.ContainsKey(weaponPos))
        {
            SelectedWeaponDic[weaponPos] = 0;
            this.SaveSelectedWeapon(weaponPos);
        }
    }
    /// <summary>
    /// Swaps the two slot ids in memory only; both positions must be keys, and nothing is written
    /// to the store.
    /// </summary>
    public void ExchangeWeapons(int fromPos, int toPos)
    {
        int temp = SelectedWeaponDic[toPos];
        SelectedWeaponDic[toPos] = SelectedWeaponDic[fromPos];
        SelectedWeaponDic[fromPos] = temp;
    }
    /// <summary>
    /// Stores the slot's id under "Selected_Weapon_Pos_&lt;pos&gt;" without calling Save.
    /// </summary>
    private void SaveSelectedWeapon(int weaponPos)
    {
        saveUtil.SetInt("Selected_Weapon_Pos_" + weaponPos, SelectedWeaponDic[weaponPos]);
    }

    /// <summary>
    /// Rebuilt on every call from the item slot count, as ReadSelectedWeaponDic is.
    /// </summary>
    private void ReadSelectedItemDic()
    {
        SelectedItemDic = new Dictionary<int, int>();

        List<int> posIdList = this.ItemUnlockSlotList;
        for (int i = 0; i < posIdList.Count; i++)
        {
            int thePos = posIdList[i];
            int itemId = saveUtil.GetInt("Selected_Item_Pos_" + thePos, 0);
            SelectedItemDic[thePos] = itemId;
        }
    }
    /// <summary>
    /// Reloads the map and returns 0 for positions outside the unlocked range.
    /// </summary>
    public int GetSelectedItemID(int itemPos)
    {
        ReadSelectedItemDic();
        if (SelectedItemDic.ContainsKey(itemPos))
            return SelectedItemDic[itemPos];
        return 0;
    }
    /// <summary>
    /// Reloads the map and returns the first position holding the item id, or -1.
    /// </summary>
    public int GetSelectedItemPos(int itemID)
    {
        ReadSelectedItemDic();

        foreach (var item in SelectedItemDic)
        {
            if (item.Value == itemID)
            {
                return item.Key;
            }
        }
        return -1;
    }
    public void EquipItem(int itemID, int itemPos = -1)
    {
        if (itemPos == -1)
        {
            // Id 0 again finds the first empty slot; -1 means none is free.
            itemPos = this.GetSelectedItemPos(0);
        }

        // Guards on a positive position rather than on ContainsKey, so an explicit position beyond
        // the unlocked slots is still written.
        if (itemPos > 0)
        {
            SelectedItemDic[itemPos] = itemID;
            this.SaveSelectedItem(itemPos);
        }
    }
    /// <param name="itemPos">传的是当前要卸载的道具的id, 而不是要卸载的那个pos上的那个道具的Id</param>
    public void UnloadItem(int itemID, int itemPos = -1)
    {
        // With no position given, the item's current slot is found and cleared; -1 is not a key,
        // so nothing is cleared.
        if (-1 == itemPos)
        {
            itemPos = this.GetSelectedItemPos(itemID);
        }
        if (SelectedItemDic.ContainsKey(itemPos))
        {
            SelectedItemDic[itemPos] = 0;
            this.SaveSelectedItem(itemPos);
        }
    }
    /// <summary>
    /// In-memory swap only; both positions must be keys, and SaveSelectedItem must be called to
    /// store the result.
    /// </summary>
    public void ExchangeItems(int fromPos, int toPos)
    {
        int temp = SelectedItemDic[toPos];
        SelectedItemDic[toPos] = SelectedItemDic[fromPos];
        SelectedItemDic[fromPos] = temp;
    }
    /// <summary>
    /// Public, so callers can store a slot after ExchangeItems; it does not call Save.
    /// </summary>
    public void SaveSelectedItem(int itemPos)
    {
        saveUtil.SetInt("Selected_Item_Pos_" + itemPos, SelectedItemDic[itemPos]);
    }

    /// <summary>
    /// Returns int.MinValue for a null or empty array, which is the starting value of the scan.
    /// </summary>
    private int FindMax(int[] array)
    {
        int max = int.MinValue;
        if (null != array && array.Length > 0)
            for (int i = 0; i < array.Length; i++)
            {
                int num = array[i];
                if (num > max)
                {
                    max = num;
                }
            }

        return max;
    }

    /// <summary>
    /// Full once the stored count reaches MaxWeaponSlot (4).
    /// </summary>
    public bool WeaponSlotIsUnlockedFull()
    {
        return this.GetWeaponSlotCount() >= MaxWeaponSlot;
    }

    /// <summary>
    /// The next position is one past the current count; for example, 2 unlocked slots give position
    /// 3.
    /// </summary>
    public int GetNextWeaponSlotPosToUnlock()
    {
        return this.GetWeaponSlotCount() + 1;
    }

    public int GetWeaponSlotCount()
    {
        return this.saveUtil.GetInt("WeaponSlotCount", DefaultUnlockedWeaponSlots);
    }

    /// <summary>
    /// Once full, it logs a warning and leaves the count unchanged; otherwise it raises the count
    /// by one and saves.
    /// </summary>
    public void UnlockNewWeaponSlot()
    {
        if (this.WeaponSlotIsUnlockedFull())
        {
            UnityEngine.Debug.LogWarning("The weapon slot 'count' is max, and you can not unlock any one now!");
            return;
        }

        this.SetWeaponSlotCount(this.GetNextWeaponSlotPosToUnlock());
    }

    private void SetWeaponSlotCount(int count)
    {
        // Stores the absolute value and saves immediately.
        this.saveUtil.SetInt("WeaponSlotCount", Mathf.Abs(count));
        this.Save();
    }


    /// <summary>
    /// Item slot counterpart of WeaponSlotIsUnlockedFull, capped at MaxItemSlot (4).
    /// </summary>
    public bool ItemSlotIsUnlockedFull()
    {
        return this.GetItemSlotCount() >= MaxItemSlot;
    }

    public int GetNextItemSlotPosToUnlock()
    {
        return this.GetItemSlotCount() + 1;
    }

    public int GetItemSlotCount()
    {
        return this.saveUtil.GetInt("ItemSlotCount", DefaultUnlockedItemSlots);
    }
    /// <summary>
    /// Same rules as UnlockNewWeaponSlot, applied to "ItemSlotCount".
    /// </summary>
    public void UnlockNewItemSlot()
    {
        if (this.ItemSlotIsUnlockedFull())
        {
            UnityEngine.Debug.LogWarning("The item slot 'count' is max, and you can not unlock any one now!");
            return;
        }

        this.SetItemSlotCount(this.GetNextItemSlotPosToUnlock());
    }

    private void SetItemSlotCount(int count)
    {
        this.saveUtil.SetInt("ItemSlotCount", Mathf.Abs(count));
        this.Save();
    }


    /// <summary>
    /// Grants an object by id and returns true when something changed. Ids above 100 pick a
    /// category from the hundreds digit: 1 weapon, 2 item, 3 skin, 4 pet. Ids 1 to 100 cover the
    /// currencies, the weapon slot (11) and the item slot (21). Anything else, or an object that is
    /// already unlocked, falls through to the warning and false.
    /// </summary>
    public bool ReceivePresent(int objId, int amount, bool saveNow = true, bool addToShownList = false, bool addToShownListInStore = false)
    {
        if (objId > 0)
        {
            if (objId > 100)
            {
                // Integer division picks the category; for example, 205 / 100 is 2, an item, while
                // 100 itself is excluded by the check above.
                switch (objId / 100)
                {
                    // 武器
                    case 1:
                        // Assumes the id is in GlobalVar.WeaponIdList, since GetWeaponSave returns
                        // null otherwise.
                        SWeapon sWeapon = Saver.Instance.GetWeaponSave(objId);
                        if (!sWeapon.IsUnlocked)
                        {
                            sWeapon.IsUnlocked = true;
                            Saver.Instance.SetWeaponSave(sWeapon.ID, sWeapon);
                            if (saveNow)
                            {
                                Saver.Instance.Save();
                            }

                            this.UnlockCallback(objId, addToShownList, addToShownListInStore);

                            return true;
                        }
                        break;
                    // 道具
                    case 2:
                        SItem sItem = Saver.Instance.GetItemSave(objId);
                        // Persistent item
                        if (GlobalVar.IsPersistentItem(objId))
                        {
                            // Persistent items stack: each receipt adds the amount and returns
                            // true even when the item is already owned.
                            sItem.Amount += amount;
                            Saver.Instance.SetItemSave(sItem.ID, sItem);
                            if (saveNow)
                            {
                                Saver.Instance.Save();
                            }
                            return true;
                        }
                        // Normal item
                        else if (!sItem.IsUnlocked)
                        {
                            // Normal items unlock only once; a second receipt breaks out and
                            // returns false.
                            sItem.IsUnlocked = true;
                            Saver.Instance.SetItemSave(sItem.ID, sItem);
                            if (saveNow)
                            {
                                Saver.Instance.Save();
                            }

                            this.UnlockCallback(objId, addToShownList, addToShownListInStore);

                            return true;
                        }
                        break;
                    // 皮肤
                    case 3:
                        SSkin sSkin = Saver.Instance.GetSkinSave(objId);
                        if (!sSkin.IsUnlocked)
                        {
                            sSkin.IsUnlocked = true;
                            Saver.Instance.SetSkinSave(sSkin.ID, sSkin);
                            if (saveNow)
                            {
                                Saver.Instance.Save();
                            }

                            this.UnlockCallback(objId, addToShownList, addToShownListInStore);

                            return true;
                        }
                        break;
                    // 宠物
                    case 4:
                        SPet sPet = Saver.Instance.GetPetSave(objId);
                        if (!sPet.IsUnlocked)
                        {
                            sPet.IsUnlocked = true;
                            Saver.Instance.SetPetSave(sPet.ID, sPet);
                            if (saveNow)
                            {
                                Saver.Instance.Save();
                            }
                            this.UnlockCallback(objId, addToShownList, addToShownListInStore);

                            return true;
                        }
                        break;
                    default:
                        break;

                }
            }
            else
            {
                // 金币
                if (objId >= (int)WealthType.Gold && objId <= (int)WealthType.Oil)
                {
                    // Ids between the Gold and Oil enum values are treated as currency and passed
                    // to Wealth.Instance.
                    Wealth.Instance.Add((WealthType)objId, amount, saveNow);
                    return true;
                }
                // 武器格子
                else if (objId == 11)
                {
                    // When the equip manager exists, it performs the slot unlock for the next
                    // position; otherwise the count is raised here directly. Both paths return
                    // true, even when the slots are full.
                    if (null != WeaponEquipManager.Instance)
                    {
                        int nextWeaponSlotPos = Instance.GetNextWeaponSlotPosToUnlock();
                        WeaponEquipManager.Instance.UnlockSlotByPackageAction((int)SlotType.Weapon, nextWeaponSlotPos);
                    }
                    else
                    {
                        this.UnlockNewWeaponSlot();
                    }

                    return true;
                }
                // 道具格子
                else if (objId == 21)
                {
                    if (null != ItemEquipManager.Instance)
                    {
                        /// the next slot pos index to unlock after the current unlocked slots
                        int nextItemSlotPos = Instance.GetNextItemSlotPosToUnlock();
                        ItemEquipManager.Instance.UnlockSlotByPackageAction((int)SlotType.Item, nextItemSlotPos);
                    }
                    else
                    {
                        this.UnlockNewItemSlot();
                    }

                    return true;
                }
            }
        }

        // Reached for ids of 0 or less, unmapped ids and objects that were already unlocked.
        UnityEngine.Debug.LogWarning("Unkonwn Object, or That has been received: " + objId);
        return false;
    }

    /// <summary>
    /// Optionally records the id in the pop-up list, the store list, or both; only the store list
    /// saves immediately.
    /// </summary>
    private void UnlockCallback(int objID, bool addToShownList = false, bool addToShownListInStore = false)
    {
        if (addToShownList)
        {
            this.AddNewShownOpenedObject(objID);
        }
        if (addToShownListInStore)
        {
            this.AddNewShownOpenedObjectInStore(objID);
        }
    }

    //================================================
    /// last login 功能  相关
    //================================================

    /// <summary>
    /// 获得上一次登陆的时间
    /// </summary>
    public DateTime GetLastSaveTime()
    {
        // A missing value returns the current time, so a first session looks as if no time has
        // passed.
        string savedTime = saveUtil.GetString("LastSaveTime", string.Empty);
        if (savedTime.Equals(string.Empty))
        {
            return DateTime.Now;
        }
        else
        {
            return DateTime.Parse(savedTime);
        }
    }
    /// <summary>
    /// 保存上一次退出游戏的时间
    /// </summary>
    public void SaveLastSaveTime(DateTime dateTime, bool saveNow = false)
    {
        // Stores DateTime.ToString(), which GetLastSaveTime reads back with DateTime.Parse; this
        // method never calls Save.
        saveUtil.SetString("LastSaveTime", dateTime.ToString());
    }

    //================================================
    ///   新人礼包
    //================================================
    private string GetBoughtNewPlayerPackageSave()
    {
        // When the value is missing, an empty string is written so that the key exists afterwards.
        string saveStr = saveUtil.GetString("BoughtNewPlayerPackage", string.Empty);
        if (string.IsNullOrEmpty(saveStr))
        {
            saveUtil.SetString("BoughtNewPlayerPackage", string.Empty);
        }
        return saveStr;
    }
    public bool IfBoughtNewPlayerPackage(int type)
    {
        string saveStr = GetBoughtNewPlayerPackageSave();
        // Each bought type is stored as "<type>," and checked by substring search.
        return saveStr.Contains(type + ",");
    }

    public void AddBoughtNewPlayerPackage(int type, bool saveNow = true)
    {
        string saveStr = GetBoughtNewPlayerPackageSave();

        // Appends the type with a trailing comma, without checking whether it is already present.
        saveStr += type + ",";
        saveUtil.SetString("BoughtNewPlayerPackage", saveStr);
        if (saveNow)
        {
            this.Save();
        }
    }

    //================================================
    ///   新人特惠礼包的限购行为
    //================================================
    public void BuyTimeLimitPackage()
    {
        // Decrements only while the count is positive, so it never stores a negative count.
        int remainCount = this.GetRemainTimeLimitPackageCount();

        if (remainCount > 0)
        {
            remainCount--;
            this.SetRemainTimeLimitPackageCount(remainCount);
        }
    }
    public void ResetTimeLimitPackageCount()
    {
        // Sets the purchasable count back to 1 and saves.
        this.SetRemainTimeLimitPackageCount(1);
    }

    public bool CheckIfCanBuyTimeLimitPackage()
    {
        return this.GetRemainTimeLimitPackageCount() > 0;
    }

    /// <summary>
    /// 特惠礼包的可购买次数
    /// </summary>
    public int GetRemainTimeLimitPackageCount()
    {
        // Defaults to 0, so the package cannot be bought until ResetTimeLimitPackageCount has run.
        return saveUtil.GetInt("RemainTimeLimitPackageCount", 0);
    }

    private void SetRemainTimeLimitPackageCount(int count)
    {
        saveUtil.SetInt("RemainTimeLimitPackageCount", count);
        this.Save();
    }







    //================================================
    ///  比玩家在线时间奖励 每日登陆的时间记录
    //================================================

    /// <summary>
    /// 每天第一次登陆游戏的时间
    /// </summary>
    public DateTime GetFirstLoginTimeOfToday()
    {
        // A missing value returns the current time, as GetLastSaveTime does.
        string savedTime = saveUtil.GetString("FirstLoginTimeOfToday", string.Empty);
        if (string.IsNullOrEmpty(savedTime))
        {
            return DateTime.Now;
        }
        else
        {
            return DateTime.Parse(savedTime);
        }
    }
    /// <summary>
    /// 每天第一次登陆游戏的时间
    /// </summary>
    public void SetFirstLoginTimeOfToday(DateTime dateTime, bool saveNow = true)
    {
        saveUtil.SetString("FirstLoginTimeOfToday", dateTime.ToString());
        if (saveNow)
        {
            this.Save();
        }
    }



    //================================================
    /// 购买的限时礼包 相关
    //================================================
    private string GetBoughtBenefitPackageSave()
    {
        // Unlike the new-player version, a missing key is not written back here.
        return saveUtil.GetString("BoughtBenefitPackage", string.Empty);
    }
    public bool IfBoughtBenefitPackage(int type)
    {
        string saveStr = GetBoughtBenefitPackageSave();
        return saveStr.Contains(type + ",");
    }

    public void AddBoughtBenefitPackage(int type, bool saveNow = true)
    {
        string saveStr = GetBoughtBenefitPackageSave();

        saveStr += type + ",";
        saveUtil.SetString("BoughtBenefitPackage", saveStr);
        if (saveNow)
        {
            this.Save();
        }
    }

    //================================================
    /// 总充值金额 相关
    //================================================

    public float GetTotalChargeAmount()
    {
        // Defaults to 0; AddChargeAmount adds to it and saves immediately through
        // SetTotalChargeAmount.
        return saveUtil.GetFloat("TotalChargeAmount", 0f);

    }

    public void AddChargeAmount(float amount)
    {
        float totalCharge = this.GetTotalChargeAmount();
        totalCharge += amount;
        this.SetTotalChargeAmount(totalCharge);
    }

    private void SetTotalChargeAmount(float total)
    {
        saveUtil.SetFloat("TotalChargeAmount", total);
        this.Save();
    }


    //================================================
    ///   在map中首次进入显示的对话。。
    //================================================

    private string GetRecDialogStringInMap()
    {
        // The "NULL" default tells a missing key apart from a stored empty string; on first use,
        // an empty string is written.
        string shownDialogs = saveUtil.GetString("RecDialogInMapToday", "NULL");
        if (shownDialogs.Equals("NULL"))
        {
            shownDialogs = string.Empty;
            this.saveUtil.SetString("RecDialogInMapToday", shownDialogs);
        }
        return shownDialogs;
    }

    public void ResetRecDialogInMap()
    {
        // Clears the record of shown dialogs without calling Save.
        SetRecDialogInMap(string.Empty, false);
    }

    public bool HasShownDialogToday(int num)
    {
        string shownDialogs = GetRecDialogStringInMap();

        // Dialog numbers are stored as "<num>," entries and found by substring search.
        return shownDialogs.Contains(num + ",");
    }

    public int GetNextRecDialogInMap()
    {
        // Returns the first configured dialog not yet shown today, or -1 when all have been shown
        // or the config list is missing.
        List<int> list = Config.GetConfigIdList(Config.EConfig.RecDialogsInMap);
        if (null != list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                int value = list[i];
                if (!this.HasShownDialogToday(list[i]))
                {
                    return value;
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("Can not get the config list: 'RecDialogsInMap' ");
        }

        return -1;
    }

    public void AddRecDialogInMap(int num, bool saveNow = true)
    {
        string shownDialogs = GetRecDialogStringInMap();
        // Skips numbers already recorded, so an entry is never appended twice.
        if (this.HasShownDialogToday(num))
        {
            return;
        }

        SetRecDialogInMap(shownDialogs + num + ",", saveNow);
    }

    private void SetRecDialogInMap(string str, bool saveNow = true)
    {
        saveUtil.SetString("RecDialogInMapToday", str);
        if (saveNow)
        {
            this.Save();
        }
    }


    /// ------------------------- Tutorial -------------------------

    private string GetTutorialSave()
    {
        // just one save !!!
        return saveUtil.GetString("ShownTutorials", string.Empty);
    }

    /// <summary>
    /// Tutorial names are stored together in one comma-terminated string and matched by substring
    /// search.
    /// </summary>
    public bool HasPassedTutorial(string name)
    {
        return this.GetTutorialSave().Contains(name + ",");
    }

    public void AddNewTutorial(string name)
    {
        // Null or empty names are rejected; otherwise the name is appended with a comma and the
        // store is saved right away.
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("Fuck!!! The tutorial 'name' is null or empty!");
            return;
        }
        string str = this.GetTutorialSave();
        str += name + ",";
        this.saveUtil.SetString("ShownTutorials", str);
        this.Save();
    }



    //================================================
    ///   serlize
    //================================================
    // 自己解析 string to instance


    private T GetSTypeFromString<T>(string saveString)
    {
        // LitJson builds the object from the JSON text; the record getters and GetDailyRewardSave
        // pass whatever string the store returns.
        return JsonMapper.ToObject<T>(saveString);
    }
    private string CovertToSaveString<T>(T type)
    {
        return JsonMapper.ToJson(type);
    }

    #endregion


}
