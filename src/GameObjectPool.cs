/*
 * Keeps one list of instances for each prefab name. CreateObject reactivates an inactive instance
 * from that list, or instantiates a new one and records it. DestroyObject hands an object back by
 * deactivating it and moving it off-screen; it does not destroy it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectPool
{
    static GameObjectPool mInstance;
    private Dictionary<string, List<GameObject>> mPoolAcheDic = new Dictionary<string, List<GameObject>>();

    public static GameObjectPool Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObjectPool();
            }
            return mInstance;
        }
    }

    public void ClearAche()
    {
        // This only forgets the lists. The pooled objects are not destroyed here and will no
        // longer be reused.
        mPoolAcheDic.Clear();
    }

    public GameObject CreateObject(string name)
    {
        if (!mPoolAcheDic.ContainsKey(name))
        {
            mPoolAcheDic[name] = new List<GameObject>();
        }
        GameObject go = GetDisableObject(mPoolAcheDic[name]);
        if (go == null)
        {
            go = ResourcesLoader.CreateObject(name);
            mPoolAcheDic[name].Add(go);
        }
        return go;
    }

    private GameObject GetDisableObject(List<GameObject> objList)
    {
        foreach (var item in objList)
        {
            if (!item.activeSelf)
            {
                // The object is activated before it is returned, so the caller gets it ready to
                // use.
                item.SetActive(true);
                return item;
            }
        }
        return null;
    }

    public void DestroyObject(GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.localPosition = new Vector3(9999, 9999, 0);
    }
}
