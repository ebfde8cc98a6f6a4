/*
 * Static, lazily built caches of design tables read from Resources through OOFormArray. Each GetX
 * method calls its CheckX loader, which fills the dictionary on first use only. Loops start at row
 * 1, and rows whose first cell is empty or begins with "//" are skipped. Weapons, items, skins and
 * pets are keyed by ID and then level as strings, and are returned as clones. Bullets, masks and
 * animations are returned as shared cached instances, and enemies are cloned unless the caller
 * asks otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TableManager
{
    public static Dictionary<int, Dictionary<int, CEnemy>> mEnemyDic;
    public static Dictionary<string, Dictionary<string, CWeapon>> mWeaponDic;
    public static Dictionary<string, Dictionary<string, CItem>> mItemDic;
    public static Dictionary<string, Dictionary<string, CSkin>> mSkinDic;
    public static Dictionary<string, Dictionary<string, CPet>> mPetDic;
    public static Dictionary<int, CEnemyBullet> mEnemyBulletDic;
    public static Dictionary<string, int> mMaskDic;
    public static Dictionary<int, CWeaponAnimation> mWeaponAniDic;
    public static Dictionary<int, CEnemyAnimation> mEnemyAniDic;

    /// <summary>
    /// Does nothing once dic is non-null. The dic parameter is passed by ref so the caller's static
    /// field receives the new cache. Both keys are read as strings from the columns named firstStr
    /// and secondStr, and a later row with the same pair replaces the earlier one.
    /// </summary>
    public static void CheckDic<T>(string tableName, ref Dictionary<string, Dictionary<string, T>> dic, string firstStr, string secondStr)
    {
        if (dic == null)
        {
            dic = new Dictionary<string, Dictionary<string, T>>();
            // The field is assigned before the table is read. If reading fails, it stays an empty
            // dictionary and later calls do not reload it.
            OOFormArray array = OOFormArray.ReadFromResources(tableName);
            for (int i = 1; i < array.mRowCount; ++i)
            {
                array.SetCurrentRow(i);
                if (array.GetString(new object[] { 0 }).StartsWith("//")
                    || array.GetString(new object[] { 0 }) == string.Empty)
                    continue;
                string key1 = array.GetString(new object[] { firstStr });
                string key2 = array.GetString(new object[] { secondStr });
                Dictionary<string, T> curDic;
                if (dic.ContainsKey(key1))
                    curDic = dic[key1];
                else
                {
                    curDic = new Dictionary<string, T>();
                    dic[key1] = curDic;
                }
                // Builds a T from row i, so the class's fields must match the table's columns.
                T obj = array.GetObject<T>(i);
                curDic[key2] = obj;
            }
        }
    }

    /// <summary>
    /// Converts the IDs to strings to match the cached keys; for example, (102, 3) looks up "102"
    /// and then "3". It returns default(T), which is null for classes, when the cache is missing or
    /// either key is absent. The clone lets callers change the result without altering the cache.
    /// </summary>
    public static T GetObject<T>(Dictionary<string, Dictionary<string, T>> dic, int firstID, int secondID)
    {
        if (dic == null) return default(T);
        string k1 = firstID.ToString();
        string k2 = secondID.ToString();
        if (dic.ContainsKey(k1) && dic[k1].ContainsKey(k2))
            return DefensePirateTool.CloneObject<T>(dic[k1][k2]);
        return default(T);
    }

    public static CWeapon GetWeaponData(int weaponID, int weaponLevel = 1)
    {
        TableManager.CheckDic("Tables/Weapon", ref mWeaponDic, "mID", "mLevel");
        return TableManager.GetObject<CWeapon>(mWeaponDic, weaponID, weaponLevel);
    }

    public static CItem GetItemData(int itemID, int itemLevel = 1)
    {
        TableManager.CheckDic("Tables/Item", ref mItemDic, "mID", "mLevel");
        return TableManager.GetObject<CItem>(mItemDic, itemID, itemLevel);
    }

    /// <summary>
    /// A caller may pass an already parsed table; it is used only while the cache is still empty.
    /// </summary>
    public static void CheckEnemyDic(OOFormArray array = null)
    {
        if (mEnemyDic == null)
        {
            mEnemyDic = new Dictionary<int, Dictionary<int, CEnemy>>();
            if (array == null)
            {
                array = OOFormArray.ReadFromResources("Tables/Enemy");
            }
            for (int i = 1; i < array.mRowCount; ++i)
            {
                array.SetCurrentRow(i);
                if (array.GetString(new object[] { 0 }).StartsWith("//")
                    || array.GetString(new object[] { 0 }) == string.Empty)
                    continue;
                int key1 = array.GetInt(new object[] { "mID" });
                Dictionary<int, CEnemy> curDic;
                if (mEnemyDic.ContainsKey(key1))
                    curDic = mEnemyDic[key1];
                else
                {
                    curDic = new Dictionary<int, CEnemy>();
                    mEnemyDic[key1] = curDic;
                }
                CEnemy obj = array.GetObject<CEnemy>(i);
                // Each enemy ID holds a single entry under key 1, and a later row with the same ID
                // replaces it.
                curDic[1] = obj;
            }
        }
    }

    public static CEnemy GetEnemyData(int enemyID, bool clone = true)
    {
        TableManager.CheckEnemyDic();
        if (mEnemyDic.ContainsKey(enemyID))
        {
            // With clone false, the shared cached object is returned, so any change to it affects
            // every later lookup.
            if (clone) return DefensePirateTool.CloneObject<CEnemy>(mEnemyDic[enemyID][1]);
            return mEnemyDic[enemyID][1];
        }
        return null;
    }

    public static CSkin GetSkinData(int playerID, int playerLevel = 1)
    {
        TableManager.CheckDic("Tables/Skin", ref mSkinDic, "mID", "mLevel");
        return TableManager.GetObject<CSkin>(mSkinDic, playerID, playerLevel);
    }

    public static CPet GetPetData(int petID, int petLevel = 1)
    {
        TableManager.CheckDic("Tables/Pet", ref mPetDic, "mID", "mLevel");
        return TableManager.GetObject<CPet>(mPetDic, petID, petLevel);
    }

    public static void CheckEnemyBulletDic(OOFormArray array = null)
    {
        if (mEnemyBulletDic == null)
        {
            mEnemyBulletDic = new Dictionary<int, CEnemyBullet>();
            if (array == null)
            {
                array = OOFormArray.ReadFromResources("Tables/EnemyBullet");
            }
            for (int i = 1; i < array.mRowCount; ++i)
            {
                array.SetCurrentRow(i);
                if (array.GetString(new object[] { 0 }).StartsWith("//")
                    || array.GetString(new object[] { 0 }) == string.Empty)
                    continue;
                CEnemyBullet obj = array.GetObject<CEnemyBullet>(i);
                // Keyed by the parsed object's mID; a duplicate ID overwrites the earlier row.
                mEnemyBulletDic[obj.mID] = obj;
            }
        }
    }

    public static CEnemyBullet GetEnemyBulletData(int bulletID)
    {
        TableManager.CheckEnemyBulletDic();
        if (mEnemyBulletDic.ContainsKey(bulletID))
        {
            return mEnemyBulletDic[bulletID];
        }
        return null;
    }

    public static void CheckMaskDic(OOFormArray array = null)
    {
        if (mMaskDic == null)
        {
            mMaskDic = new Dictionary<string, int>();
            if (array == null)
            {
                array = OOFormArray.ReadFromResources("Tables/AttackMask");
            }
            for (int i = 1; i < array.mRowCount; ++i)
            {
                array.SetCurrentRow(i);
                if (array.GetString(new object[] { 0 }).StartsWith("//")
                    || array.GetString(new object[] { 0 }) == string.Empty)
                    continue;
                // Columns from index 2 onward become bits: column j adds its value times 2^(j-2).
                // For example, values 1, 0, 1 in columns 2 to 4 give 1 + 0 + 4 = 5. The result is
                // keyed by the row's first cell.
                int iMask = 0;
                for (int j = 2; j < array.mColumnCount; ++j)
                {
                    int index = j - 2;
                    iMask += (1 << index) * array.GetInt(new object[] { j });
                }
                mMaskDic[array.GetString(new object[] { 0 })] = iMask;
            }
        }
    }

    public static int GetMask(string key)
    {
        TableManager.CheckMaskDic();
        if (mMaskDic.ContainsKey(key))
        {
            return mMaskDic[key];
        }
        // An unknown key yields 0, meaning no bits set.
        return 0;
    }

    public static void CheckWeaponAnimationDic()
    {
        if (mWeaponAniDic == null)
        {
            mWeaponAniDic = new Dictionary<int, CWeaponAnimation>();
            OOFormArray array = OOFormArray.ReadFromResources("AnimationGroup/Player/WeaponAnimation");
            for (int i = 1; i < array.mRowCount; ++i)
            {
                array.SetCurrentRow(i);
                if ((array.GetString(new object[] { 0 }) == string.Empty)
                    || array.GetString(new object[] { 0 }).StartsWith("//"))
                    continue;
                // Built field by field. SetPos fills slots 0 to 2 of mEffectStartP and
                // mEffectStartAngle by ref, so those arrays must already hold at least three
                // elements after construction.
                CWeaponAnimation obj = new CWeaponAnimation();
                obj.mID = array.GetInt(new object[] { "mID" });
                obj.mBulletAni = array.GetInt(new object[] { "mBulletAni" });
                obj.mEffectStart = array.GetInt(new object[] { "mEffectStart" });
                obj.mWeaponHeight = array.GetInt(new object[] { "mWeaponHeight" });
                TableManager.SetPos(array.GetString(new object[] { "mEffectStartP1" }), ref obj.mEffectStartP[0], ref obj.mEffectStartAngle[0]);
                TableManager.SetPos(array.GetString(new object[] { "mEffectStartP2" }), ref obj.mEffectStartP[1], ref obj.mEffectStartAngle[1]);
                TableManager.SetPos(array.GetString(new object[] { "mEffectStartP3" }), ref obj.mEffectStartP[2], ref obj.mEffectStartAngle[2]);
                obj.mEffectEnd = array.GetInt(new object[] { "mEffectEnd" });
                mWeaponAniDic[obj.mID] = obj;
            }
        }
    }

    /// <summary>
    /// Returns the shared cached instance, not a copy.
    /// </summary>
    public static CWeaponAnimation GetWeaponAnimation(int id)
    {
        TableManager.CheckWeaponAnimationDic();
        if (mWeaponAniDic.ContainsKey(id))
        {
            return mWeaponAniDic[id];
        }
        return null;
    }

    public static void CheckEnemyAnimationDic()
    {
        if (mEnemyAniDic == null)
        {
            mEnemyAniDic = new Dictionary<int, CEnemyAnimation>();
            OOFormArray array = OOFormArray.ReadFromResources("AnimationGroup/Enemy2/EnemyAnimation");
            for (int i = 1; i < array.mRowCount; ++i)
            {
                array.SetCurrentRow(i);
                if ((array.GetString(new object[] { 0 }) == string.Empty)
                    || array.GetString(new object[] { 0 }).StartsWith("//"))
                    continue;
                CEnemyAnimation obj = array.GetObject<CEnemyAnimation>(i);
                mEnemyAniDic[obj.mID] = obj;
            }
        }
    }

    /// <summary>
    /// Returns the shared cached instance, or null for an unknown ID.
    /// </summary>
    public static CEnemyAnimation GetEnemyAnimation(int id)
    {
        TableManager.CheckEnemyAnimationDic();
        if (mEnemyAniDic.ContainsKey(id))
        {
            return mEnemyAniDic[id];
        }
        return null;
    }
}
