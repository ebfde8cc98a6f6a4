/*
 * Runs the end-of-stage sequence as a chain of coroutines, each started by the one before:
 * ShowResultFX plays the victory or failure effect, ShowContent adds the gold entry and, on a win,
 * the bonus entry, CountAmount counts them up, and ShowButton builds the navigation and package
 * buttons. ShowGameResult sets isLose and starts the chain. Fields carry state between the steps,
 * such as the labels the iTween callbacks write into and btn_tran, which is the parent for the
 * tip. LateUpdate separately attaches a render-queue setting to the result effect. Buttons start
 * with non-trigger colliders and become triggers only near the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;

public class GameOverDialog : MonoBehaviour 
{
    /// <summary>
    /// Default count-up time in seconds. CountAmount shortens it for small gold totals and always
    /// uses it for the bonus.
    /// </summary>
    const float NumAnimateTime = 1f;


    string GameOverPrefabsPath = "GUI/Prefabs/GameUI/GameOverDialog/";

    /// <summary>
    /// Set by ShowResultFX; LateUpdate reads it every frame.
    /// </summary>
    GameObject resultObj;
    RenderQueueSetting renderQue;

    UILabel gold_amount_lab;
    UILabel bonus_amount_lab;
    Transform btn_tran;

    /// <summary>
    /// Starts as true and is overwritten by ShowGameResult, which has to run before any coroutine
    /// below reads it.
    /// </summary>
    bool isLose = true;

    public void ShowGameResult(int winOrLose)
    {
        // Only 0 means a loss; any other value, such as the 1 that GameUIDialogManager passes for
        // a win, counts as a win.
        isLose = (winOrLose == 0);
        StartCoroutine(ShowResultFX());
    }

    IEnumerator ShowResultFX()
    {
        #region Load Prefabs

        GameObject fx_prefab = Resources.Load<GameObject>("FX/FX_GameOver");
        SpriteAnimationClip[] clips;
        if(isLose)
        {
            // All clips in the chosen folder are loaded; the loop below keeps only those whose
            // names end in start, appear or idle.
            clips = Resources.LoadAll<SpriteAnimationClip>("FX/Animations/GameOver/Failure");
        }
        else
        {
            clips = Resources.LoadAll<SpriteAnimationClip>("FX/Animations/GameOver/Victory");
        }
        
        #endregion
        #region Add Anim
        
        resultObj = Instantiate(fx_prefab) as GameObject;
        SpriteAnimation animComp = resultObj.GetComponent<SpriteAnimation>();
        SpriteAnimationControl animController = resultObj.GetComponent<SpriteAnimationControl>();

        // Each clip is registered under the Fx_State name that matches its suffix, so Start,
        // Appear and Idle can be played by name. A clip with any other suffix is ignored.
        foreach (SpriteAnimationClip clip in clips)
        {
            if (clip.name.EndsWith("start"))
            {
                animComp.AddClip(clip, Fx_State.Start.ToString());
            }
            else if (clip.name.EndsWith("appear"))
            {
                animComp.AddClip(clip, Fx_State.Appear.ToString());
            }
            else if (clip.name.EndsWith("idle"))
            {
                animComp.AddClip(clip, Fx_State.Idle.ToString());
            }
        }

        #endregion
        #region Play Game Over Fx

        // Parenting makes the effect follow this dialog. The win effect is drawn at 0.9 scale and
        // 60 units down; the lose effect is drawn at full scale and 40 units down; both sit at z
        // −11.
        resultObj.transform.parent = this.transform;
        Vector3 scale = new Vector3(0.9f, 0.9f, 1f);
        Vector3 pos = new Vector3(0f, -60f, -11f);
        if (isLose)
        {
            scale = new Vector3(1f, 1f, 1f);
            pos = new Vector3(0f, -40f, -11f);
        }
        resultObj.transform.localScale = scale;
        resultObj.transform.localPosition = pos;
        animController.Play(Fx_State.Start.ToString());
        // Waiting exactly each clip's length chains Start into Appear into Idle. Idle is left
        // playing, and the content starts right after it begins.
        yield return new WaitForSeconds(animComp[Fx_State.Start.ToString()].length);

        animController.Play(Fx_State.Appear.ToString());
        yield return new WaitForSeconds(animComp[Fx_State.Appear.ToString()].length);

        animController.Play(Fx_State.Idle.ToString());
        #endregion
        #region Show Other Things

        StartCoroutine(ShowContent());

        #endregion
    }

    /// <summary>
    /// Stops searching once a RenderQueueSetting is found. Otherwise it looks for one under the
    /// effect and, failing that, adds one with queue 3100 to a child named "New Game Object" if
    /// that child exists. If neither is found, it tries again next frame. It depends on resultObj
    /// having been set by ShowResultFX.
    /// </summary>
    void LateUpdate()
    {
        if (renderQue != null)
        {
            return;
        }

        renderQue = resultObj.GetComponentInChildren<RenderQueueSetting>();
        if (renderQue == null)
        {
            Transform subNode = resultObj.transform.FindChild("New Game Object");
            if (subNode)
            {
                renderQue = subNode.gameObject.AddComponent<RenderQueueSetting>();
                renderQue.RenderQueue = 3100;
            }
        }
    }
    IEnumerator ShowContent()
    {
        #region ShowGold

        // Gold and bonus entries are copies of one prefab placed under the Content child, each
        // with "tag" and "amount" label children.
        Transform content_tran = transform.FindChild("Content");
        GameObject amount_prefab = Resources.Load<GameObject>( GameOverPrefabsPath + "Gold");
        Vector3 goldAmountPos = new Vector3(0f, 62f, -10f);
        Vector3 goldAmountScale = new Vector3(1f, 1f, 1f);

        // On a loss the gold entry sits at (−20, 102) instead of (0, 62), and no bonus entry is
        // made.
        if (isLose)
        {
            goldAmountPos = new Vector3(-20f, 102f, -10f);
            goldAmountScale = new Vector3(1f, 1f, 1f);
        }

        GameObject goldObj = Instantiate(amount_prefab) as GameObject;
        goldObj.name = "Gold";
        goldObj.transform.parent = content_tran;
        goldObj.transform.localScale = goldAmountScale;
        goldObj.transform.localPosition = goldAmountPos;

        UILabel gold_tag = goldObj.transform.FindChild("tag").GetComponent<UILabel>();
        UILabel gold_amount = goldObj.transform.FindChild("amount").GetComponent<UILabel>();
        gold_tag.text = StringTable.GetTag(StringTag.Gold);
        gold_amount.text = "0";
        // Kept so that UpdateGoldDisplay can write the counting value into it.
        gold_amount_lab = gold_amount;

        float moveGoldDuration = 0.3f;
        // Fades the entry to full alpha over 0.3 s. On a win, the bonus entry starts halfway
        // through this fade, 0.15 s later.
        TweenAlpha.Begin(goldObj, moveGoldDuration, 1f);
        #endregion
        #region ShowBonus
        if (!isLose)
        {
            yield return new WaitForSeconds(moveGoldDuration * 0.5f);

            Vector3 BonusAmountPos = new Vector3(50f, -46f, -10f);
            GameObject bonusObj = Instantiate(amount_prefab) as GameObject;
            bonusObj.name = "Bonus";
            bonusObj.transform.parent = content_tran;
            bonusObj.transform.localScale = Vector3.one;
            bonusObj.transform.localPosition = BonusAmountPos;

            UILabel bonus_tag = bonusObj.transform.FindChild("tag").GetComponent<UILabel>();
            UILabel bonus_amount = bonusObj.transform.FindChild("amount").GetComponent<UILabel>();

            bonus_tag.text =  StringTable.GetTag(StringTag.Bonus);
            bonus_amount.text = "0";
            bonus_amount_lab = bonus_amount;

            TweenAlpha.Begin(bonusObj, moveGoldDuration, 1f);
        }
        #endregion
        #region Count gold and bonus
        // Waits the full 0.3 s after the last fade starts, so counting begins 0.45 s after the
        // gold entry appears on a win and 0.3 s after on a loss.
        yield return new WaitForSeconds(moveGoldDuration);

        StartCoroutine(CountAmount());

        #endregion
    }
    IEnumerator CountAmount()
    {
        // Example: a total of 45 gold counts up in 0.5 s, 20 gold in 0.3 s, and 60 or more in the
        // full 1 s.
        float time = NumAnimateTime;
        int totalGold = GameUIGoldManager.Instance.GetTotalGold();
        if (totalGold < 30)
        {
            time = 0.3f;
        }
        else if (totalGold < 60)
        {
            time = 0.5f;
        }
        PlayGoldAnimTo(totalGold, time);

        yield return new WaitForSeconds(time);

        // The bonus counts up only when it is positive, but the 1 s wait below runs either way, so
        // the buttons always come at least 1 s after the gold finishes.
        int bonus = GameBonus.GetStageBonus();
        if (bonus > 0)
        {
            PlayBonusAnim(bonus, NumAnimateTime);
        }

        yield return new WaitForSeconds(NumAnimateTime);

        StartCoroutine(ShowButton());
    }

    void PlayGoldAnimTo(int to, float time)
    {
        // iTween calls the method named under onUpdate on this object with each tweened value
        // between from and to, over time seconds.
        iTween.ValueTo(gameObject,
            iTween.Hash("from", 0, "to", to, "time", time, 
            "onUpdate", "UpdateGoldDisplay"));
    }
    void UpdateGoldDisplay(int gold)
    {
        // Relies on gold_amount_lab from ShowContent; string.Empty + gold turns the value into its
        // decimal text.
        gold_amount_lab.text = string.Empty + gold;
    }

    void PlayBonusAnim(int to, float time)
    {
        iTween.ValueTo(gameObject,
            iTween.Hash("from", 0, "to", to, "time", time,
            "onUpdate", "UpdateBonusDisplay"));
    }
    void UpdateBonusDisplay(int bonus)
    {
        // Writes each tweened bonus value into the label that ShowContent made for the bonus
        // entry.
        bonus_amount_lab.text = string.Empty + bonus;
    }

    IEnumerator ShowButton()
    {
        btn_tran = transform.FindChild("Buttons");

        Vector3 btn_store_win_pos = new Vector3(-130f, -250f, 0f);
        Vector3 btn_map_win_pos = new Vector3(20f, -250f, 0f);
        Vector3 btn_next_win_pos = new Vector3(170f, -250f, 0f);
        Vector2 btn_win_scale = new Vector2(100f, 100f);

        Vector3 btn_store_lose_pos = new Vector3(-150f, -250f, 0f);
        Vector3 btn_map_lose_pos = new Vector3(20f, -250f, 0f);
        Vector3 btn_replay_lose_pos = new Vector3(190f, -250f, 0f);
        Vector2 btn_lose_scale = new Vector2(100f, 100f);

        GameObject btn_prefab = Resources.Load<GameObject>(GameOverPrefabsPath + "Button");
        // This changes the loaded prefab itself, so each instance below starts with a non-trigger
        // collider until the end of this method switches it.
        btn_prefab.GetComponent<BoxCollider>().isTrigger = false;

        string Btn_Name_Store = "btn_store";
        string Btn_Name_Map = "btn_map";
        string Btn_Name_Next = "btn_next";
        string Btn_Name_Replay = "btn_replay";

        GameObject btn_1, btn_2, btn_3;

        // Both layouts share the store and map buttons. The third button is Replay on a loss and
        // ToNextStage on a win, and the spacing is slightly wider on a loss (170 units instead of
        // 150).
        if (isLose)
        {
            btn_1 = CreateGameButton(btn_prefab, btn_tran, btn_lose_scale, btn_store_lose_pos, Btn_Name_Store, GameButtonCtrl.Button.ToStoreScene);
            btn_2 = CreateGameButton(btn_prefab, btn_tran, btn_lose_scale, btn_map_lose_pos, Btn_Name_Map, GameButtonCtrl.Button.ToMapScene);
            btn_3 = CreateGameButton(btn_prefab, btn_tran, btn_lose_scale, btn_replay_lose_pos, Btn_Name_Replay, GameButtonCtrl.Button.Replay);
        }
        else
        { 
            btn_1 = CreateGameButton(btn_prefab, btn_tran, btn_win_scale, btn_store_win_pos, Btn_Name_Store, GameButtonCtrl.Button.ToStoreScene);
            btn_2 = CreateGameButton(btn_prefab, btn_tran, btn_win_scale, btn_map_win_pos, Btn_Name_Map, GameButtonCtrl.Button.ToMapScene);
            btn_3 = CreateGameButton(btn_prefab, btn_tran, btn_win_scale, btn_next_win_pos, Btn_Name_Next, GameButtonCtrl.Button.ToNextStage);
        }

        // A loss also gets three package buttons at y −120, above the navigation row at y −250.
        if (isLose)
        {
            Vector3 btn_pos_1 = new Vector3(-170f, -120f, -9f);
            Vector3 btn_pos_2 = new Vector3(10f, -120f, -9f);
            Vector3 btn_pos_3 = new Vector3(190f, -120f, -9f);
            Vector3 btn_scale = new Vector3(110f, 110f, 1f);
            GameObject bp_btn_1 = CreateEventButton(btn_prefab, btn_tran, btn_scale, btn_pos_1, "btn_pkg_1", 
                EventDeleButton.ButtonType.BenefitPackage_1_2);
            GameObject bp_btn_3 = CreateEventButton(btn_prefab, btn_tran, btn_scale, btn_pos_2, "btn_pkg_3", 
                EventDeleButton.ButtonType.BenefitPackage_3);
            GameObject bp_btn_4 = CreateEventButton(btn_prefab, btn_tran, btn_scale, btn_pos_3, "btn_pkg_4", 
                EventDeleButton.ButtonType.BenefitPackage_4);

            Vector3 fx_pos_1 = new Vector3(-170f, -160, -10f);            
            Vector3 fx_pos_3 = new Vector3(20f, -160f, -10f);
            Vector3 fx_pos_4 = new Vector3(200f, -160f, -10f);
            Vector3 fx_scale = new Vector3(1f, 1f, 1f);
            // Flashes appear one by one, 0.1 s apart, and only on packages that are not sold out;
            // sold-out packages add no wait.
            float delay = 0.1f;

            #region BP 1
            EventDeleButton evt_btn_1 = bp_btn_1.GetComponent<EventDeleButton>();
            if (!evt_btn_1.PackageIsSoldOut())
            {
                evt_btn_1.fx_obj = CraeteFxFlash(btn_tran, fx_pos_1, fx_scale);
                yield return new WaitForSeconds(delay);
            }
            #endregion
            #region BP 3
            EventDeleButton evt_btn_3 = bp_btn_3.GetComponent<EventDeleButton>();
            if (!evt_btn_3.PackageIsSoldOut())
            {
                evt_btn_3.fx_obj = CraeteFxFlash(btn_tran, fx_pos_3, fx_scale);
                yield return new WaitForSeconds(delay);
            }
            #endregion
            #region BP 4
            EventDeleButton evt_btn_4 = bp_btn_4.GetComponent<EventDeleButton>();
            if (!evt_btn_4.PackageIsSoldOut())
            {
                evt_btn_4.fx_obj = CraeteFxFlash(btn_tran, fx_pos_4, fx_scale);
                yield return new WaitForSeconds(delay);
            }
            #endregion

            // Package buttons become triggers as soon as their flashes are placed, before the
            // tutorial check and before the main buttons.
            bp_btn_1.GetComponent<BoxCollider>().isTrigger = true;
            bp_btn_3.GetComponent<BoxCollider>().isTrigger = true;
            bp_btn_4.GetComponent<BoxCollider>().isTrigger = true;
        }
        else
        {
            // On a win, the 0.2 s wait before the tutorial check happens only when a tip was
            // actually created.
            if (CheckToCreateTipInfo())
            {
                yield return new WaitForSeconds(0.2f);
            }
        }

        CheckTutorial();
        yield return new WaitForSeconds(0.1f);
        btn_1.GetComponent<BoxCollider>().isTrigger = true;
        btn_2.GetComponent<BoxCollider>().isTrigger = true;
        btn_3.GetComponent<BoxCollider>().isTrigger = true;
    }

	/// <summary>
	/// Creates the tip at (−90 or −80, −220) when GlobalVar.objectsToShownInStore is not empty, and
	/// reports whether it did. It parents the tip to btn_tran, so ShowButton must already have set
	/// that field.
	/// </summary>
	public bool CheckToCreateTipInfo()
	{
		bool result = false;
		if (GlobalVar.objectsToShownInStore.Count > 0) {
			result = true;
			Vector3 pos = Vector3.zero;
			
			if (isLose) {
				pos = new Vector3 (-90f, -220f, -1f);
			} else {
				pos = new Vector3 (-80f, -220f, -1f);
			}
			CreateTipInfo (btn_tran, pos);
		}
		return result;
	}

	GameObject CreateTipInfo(Transform parent, Vector3 pos)
    {
        GameObject fx_prefab = Resources.Load<GameObject>("FX/FX_Tip_Info");

        GameObject obj = Instantiate(fx_prefab) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localPosition = pos;
        obj.transform.localScale = Vector3.one;

        return obj;
    }
    /// <summary>
    /// The default queue of 3100 matches the value LateUpdate gives the result effect. When the
    /// flash has no RenderQueueSetting, one is added to its first child, so the prefab needs at
    /// least one child.
    /// </summary>
    GameObject CraeteFxFlash(Transform parent, Vector3 pos, Vector3 scale, int renderQ = 3100)
    {
        GameObject fx_pregab = Resources.Load<GameObject>("FX/FX_Flash");

        GameObject obj = Instantiate(fx_pregab) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localPosition = pos;
        obj.transform.localScale = scale;
        RenderQueueSetting rq = obj.GetComponentInChildren<RenderQueueSetting>();
        if (rq == null)
        {
            rq = obj.transform.GetChild(0).gameObject.AddComponent<RenderQueueSetting>();
        }
        rq.RenderQueue = renderQ;

        return obj;
    }

    /// <summary>
    /// Asks GlobalModule for the lose or the win tutorial check, matching the stage result.
    /// </summary>
    void CheckTutorial()
    {
        if (isLose)
        {
            GlobalModule.Instance.CheckLevelOneLoseTutorial();
        }
        else
        {
            GlobalModule.Instance.CheckLevelOneWinTutorial();
        }
    }

    GameObject CreateEventButton(GameObject prefab, Transform parent, Vector3 scale, Vector3 pos,
        string btn_name, EventDeleButton.ButtonType btn_type)
    {
        GameObject obj = CreateButton(prefab, parent, scale, pos, btn_name);
        EventDeleButton ctrl = obj.AddComponent<EventDeleButton>();
        ctrl.type = btn_type;

        return obj;
    }

    /// <summary>
    /// Both button builders share CreateButton for placement and naming, then add their own
    /// controller and set its type.
    /// </summary>
    GameObject CreateGameButton(GameObject prefab, Transform parent, Vector3 scale, Vector3 pos,
        string btn_name, GameButtonCtrl.Button btn_type)
    {
        GameObject obj = CreateButton(prefab, parent, scale, pos, btn_name);
        GameButtonCtrl ctrl = obj.AddComponent<GameButtonCtrl>();
        ctrl.buttonType = btn_type;

        return obj;
    }

    GameObject CreateButton(GameObject prefab, Transform parent, Vector3 scale, Vector3 pos,
        string btn_name)
    {
        GameObject obj = Instantiate(prefab) as GameObject;
        obj.transform.parent = parent;
        obj.transform.localScale = scale;
        obj.transform.localPosition = pos;
        obj.name = btn_name;

        return obj;
    }

    /// <summary>
    /// Only the names matter, since they are used through ToString as clip keys; the numbering
    /// starting at 1 has no effect.
    /// </summary>
    enum Fx_State
    {
        Start = 1,
        Appear,
        Idle,
    }
}
