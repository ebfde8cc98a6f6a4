/*
 * Static helpers that instantiate prefabs from Resources. CreateObject puts Prefabs/ in front of
 * the path. CreateObjectFromPath uses the path as given and returns null when nothing loads as a
 * GameObject.
 */
using UnityEngine;
using System;

public class ResourcesLoader
{
    public static GameObject CreateObject(string path)
    {
        return UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + path)) as GameObject;
    }

    public static GameObject CreateObjectFromPath(string path)
    {
        GameObject go = Resources.Load(path) as GameObject;
        if (go == null)
        {
            return null;
        }
        return UnityEngine.Object.Instantiate(go) as GameObject;
    }
}
