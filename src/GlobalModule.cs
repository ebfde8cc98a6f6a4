/*
 * A persistent MonoBehaviour, created on first access from a resource prefab, that posts analytics
 * events as JSON, measures frame rate, drives the fade mask and chooses which tutorial or talk to
 * show after each scene load. Both event methods build a Hashtable of common user fields, encode
 * it with MiniJSON and post it from a coroutine. On each scene load, OnLevelWasLoaded hides the
 * mask, then after a short delay asks GetNextTutorial about the scene. Names starting with
 * "Tutorial" or "Talk" are routed to panels that are created once as children and then reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GlobalModule : MonoBehaviour
{
    public static GlobalModule mInstance = null;
    public static GlobalModule Instance
    {
        get
        {
            // The "GlobalModule" prefab must carry this component. Start then marks the object
            // DontDestroyOnLoad, so the same instance survives scene changes.
            if (mInstance == null)
            {
                GameObject obj = ResourcesLoader.CreateObject("GlobalModule");
                mInstance = obj.GetComponent<GlobalModule>();
            }
            return mInstance;
        }
    }

    public const string mUrl = "http://events.example/appdata/event.php";
    public const string mAppName = "app_defensepirate";

    #region FPS得出工具

    /// <summary>
    /// The number of seconds of real time between frame-rate samples.
    /// </summary>
    public float f_UpdateInterval = 0.5f;
    private float f_LastInterval;
    private int i_Frames;
    private float f_Fps;
    private bool mIsOpenFps;

    #endregion

    private const bool IsEnableTutorial = true;
	
	#region 事件统计

	public void ZenlaRenEvent(EGameEvent evnt, string label = "", string args = "")
    {
		// GetGUID may create and save the UDID on first use, so every event carries a stable user
		// ID.
		Hashtable table = new Hashtable ();
		table ["appname"] = mAppName;
		table ["userid"] = GameEventManager.GetGUID ();
		table ["channel"] = AndroidBuyManager.Instance.GetChannel ();
		table ["version"] = GameEventManager.GetVersion ();

		table ["event"] = evnt.ToString ();
		table ["label"] = label;
		table ["args"] = args;

		// The post runs as a fire-and-forget coroutine on this object; its response is never read.
		StartCoroutine (StartPostToNet (MiniJSON.jsonEncode(table)));
    }

	public void ZenlaRenPayEvent (string item, int amount = 1, int price = 0, string args = "")
	{
		Hashtable table = new Hashtable ();
		table ["appname"] = mAppName;
		table ["userid"] = GameEventManager.GetGUID ();
		table ["channel"] = AndroidBuyManager.Instance.GetChannel ();
		table ["version"] = GameEventManager.GetVersion ();

		// Pay events use the fixed event name "pay". Amount defaults to 1 and price to 0 when not
		// given.
		table ["event"] = "pay";
		table ["args"] = args;
		table ["item_id"] = item;
		table ["amount"] = amount;
		table ["price"] = price;

		StartCoroutine (StartPostToNet (MiniJSON.jsonEncode (table)));
	}

	private IEnumerator StartPostToNet (string addJson)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("jsonvalue", addJson);
		// Passing a WWWForm makes this a POST with a single field holding the JSON.
		WWW www = new WWW (mUrl, form);
		yield return www;
	}

    #endregion
    #region 广播事件（记录渠道，版本更新集中繁发的地方等）
    private void Active()
    {
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        FStart();
    }

    void Update()
    {
        // An editor-only shortcut: pressing C wipes all PlayerPrefs, including the one-time event
        // flags and the UDID.
        if (Application.isEditor && Input.GetKeyDown(KeyCode.C))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Debug.Log("Clear PlayerPrefabs ...");
        }
        FUpdate();
    }

    private void FStart()
    {
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
    }

    private void FUpdate()
    {
        ++i_Frames;
        // Divides the frames counted by the real time elapsed since the last sample; for example,
        // 30 frames over 0.5 s gives 60. Real time is used, so changes to Time.timeScale do not
        // affect the result.
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
        }
    }

    #endregion
	#region 新手引导（教学和提示）

    public UITexture Texture_Mask;
    private PanelTutorialsManager mTutorialsManager;
    private PanelTalkManager mTalkManager;
    void ShowTalk()
    {
    }

    //switch scene
    void OnLevelWasLoaded(int level)
    {
        // Texture_Mask must be assigned on the prefab, or this line throws on every scene load.
        if (Texture_Mask.gameObject.activeSelf)
        {
            HideMask();
        }

        // The tutorial check is deferred to a coroutine so it runs shortly after the scene has
        // loaded.
        StartCoroutine(StartCheckLevelLoad());
        //进入商店
        if (Application.loadedLevelName == "Store Scene") GameEventManager.EventLevel(ELevelEvent.EnterStore, Saver.Instance.UnlockedStageAmount);
    }

    public string GetNextTutorial(string sceneName)
    {
        string tutorial = string.Empty;
        switch (sceneName)
        {
            case "Map Scene":
                tutorial = CheckNextMapTutorial();
                break;
            case "Store Scene":
                tutorial = CheckNextStoreTutorial();
                break;
        }
        return tutorial;
    }

    IEnumerator StartCheckLevelLoad()
    {
        // Waits 0.15 s of scaled game time. An empty name from GetNextTutorial means there is
        // nothing to show.
        yield return new WaitForSeconds(0.15f);
        string tutorial_name = GetNextTutorial(Application.loadedLevelName);
        if (tutorial_name == string.Empty) yield break;

        if (tutorial_name.StartsWith("Tutorial"))
            ShowTutorials(tutorial_name);
        else if (tutorial_name.StartsWith("Talk"))
            ShowTalk(tutorial_name);
    }

    string CheckNextMapTutorial()
    {
        // The talk for the newest unlocked stage is chosen first, but Tutorial_106 replaces it
        // until that tutorial has been passed.
        string tutorial = CheckMapTalk();
        if (!Saver.Instance.HasPassedTutorial("Tutorial_106"))
        {
            tutorial = "Tutorial_106";
        }
        return tutorial;
    }

    string CheckNextStoreTutorial()
    {
        string tutorial = string.Empty;

        // Tutorial_5 must be passed before Tutorial_6 is considered. It needs more than one stage
        // unlocked, weapon 102 still at level 1 and a selected position for 102 of 0 or less.
        // Tutorial_6 waits until item 201 is unlocked.
        if (!Saver.Instance.HasPassedTutorial("Tutorial_5"))
        {
            if (Saver.Instance.UnlockedStageAmount > 1
                && Saver.Instance.GetWeaponSave(102).Level == 1
                && Saver.Instance.GetSelectedItemPos(102) <= 0)
                tutorial = "Tutorial_5";
        }
        else if (!Saver.Instance.HasPassedTutorial("Tutorial_6"))
        {
            if( Saver.Instance.GetItemSave( 201 ).IsUnlocked )
                tutorial = "Tutorial_6";
        }
        return tutorial;
    }

    void CheckTutorials()
    {
    }

    #endregion

    #region UI基本操作

    #region 遮罩

    public void FadeMask()
    {
        // Starts fully transparent, then fades to opaque over 2 seconds.
        Texture_Mask.alpha = 0;
        Texture_Mask.gameObject.SetActive(true);
        TweenAlpha.Begin(Texture_Mask.gameObject, 2f, 1f);
    }

    public void HideMask()
    {
        Texture_Mask.gameObject.SetActive(false);
    }

    #endregion

    #region 全局对话框

    public void ShowTutorials(string tutorial)
    {
        // Tutorials that Saver already marks as passed are ignored. Otherwise the panel is created
        // once under this object and reused afterwards.
        if (Saver.Instance.HasPassedTutorial(tutorial)) return;

        if (mTutorialsManager == null)
        {
            GameObject obj = ResourcesLoader.CreateObject("Panel_Tutorials");
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0, 0, -10000f);
            mTutorialsManager = obj.GetComponent<PanelTutorialsManager>();
        }
        mTutorialsManager.ShowTutorial(tutorial);
    }

    public void CheckLevelOneLoseTutorial()
    {
        // Tutorials 3 and 4 show only on stage 1, after a loss and a win respectively.
        if (GlobalVar.CurStageNum == 1)
        {
            ShowTutorials("Tutorial_3");
        }
    }

    public void CheckLevelOneWinTutorial()
    {
        if (GlobalVar.CurStageNum == 1)
        {
            ShowTutorials("Tutorial_4");
        }
    }

    #endregion

    #region 全局对话

	private string CheckMapTalk()
    {
        // The name comes from the unlocked stage count; for example, 4 gives "Talk_Unlock_4". It
        // is offered only if "Talk/Talk_Unlock_4" exists in Resources and has not been passed.
        string talkName = "Talk_Unlock_" + Saver.Instance.UnlockedStageAmount;
        if (Resources.Load("Talk/" + talkName) != null 
            && !Saver.Instance.HasPassedTutorial(talkName))
        {
            return talkName;
        }
        return string.Empty;
    }

    public void ShowTalk(string talkName)
    {
        if (Saver.Instance.HasPassedTutorial(talkName)) return;
        ForceShowTalk(talkName);
    }

    /// <summary>
    /// Unlike ShowTalk, this skips the passed check, so the talk shows even if it was seen before.
    /// </summary>
    public void ForceShowTalk(string talkName)
    {
        if (mTalkManager == null)
        {
            GameObject obj = ResourcesLoader.CreateObject("Panel_Talk");
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0, 0, -10000f);
            mTalkManager = obj.GetComponent<PanelTalkManager>();
        }
        mTalkManager.Init(talkName);
    }

    void CheckGameTalk()
    {
    }

    #endregion

    #endregion
}
