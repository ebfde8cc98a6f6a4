/*
 * Keeps a persistent object that can fetch a named table from a fixed base address, parse it into
 * an OOFormArray and hand the result to a callback. Download errors are only logged, and the
 * callback is then never invoked.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

public class DebugNetTableManager : MonoBehaviour
{
    public const string mNetUrl = "http://tables.example/DefensePirate/";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator StartDownload(string tableName, System.Action<OOFormArray> act)
    {
        WWW www = new WWW(mNetUrl + tableName);
        yield return www;
        if (www.error == null)
        {
            // UnicodeEncoding decodes the whole response as UTF-16 little-endian, so the served
            // table must be stored in that encoding to parse correctly.
            UnicodeEncoding encoder = new UnicodeEncoding();
            OOFormArray array = OOFormArray.GetForm(encoder.GetString(www.bytes, 0, www.bytes.Length));
            act(array);
        }
        else
        {
            //错误处理
            Debug.Log("DownloadError:" + tableName);
        }
    }


}
