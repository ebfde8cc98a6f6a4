/*
 * Shows a dialogue chosen by name. Init activates the panel, loads the table through
 * TalkScriptRunner and shows the first line. Each OnNext call then shows the next Say command on
 * the left or right side with an NPC portrait. When the queue is empty, the panel hides, raises
 * the static end event and saves the talk name as a seen tutorial. mTalkName carries the name from
 * Init to that final save.
 */
using UnityEngine;
using EasyMotion2D;
using System;

public class PanelTalkManager : MonoBehaviour
{
    /// <summary>
    /// Static, so a subscriber hears the end of a talk on any panel instance. It is raised with no
    /// arguments.
    /// </summary>
    public static event Action mEndEvent;

    public UILabel Label_Left = null;
    public UILabel Label_Right = null;

    public SpriteAnimation Head_Left;

    public SpriteAnimation Head_Right;

    public TalkScriptRunner mRunner = new TalkScriptRunner();

    string mTalkName = string.Empty;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(string talkName)
    {
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        OOFormArray array = OOFormArray.ReadFromResources("Talk/" + talkName);
        mRunner.Init(array);
        mTalkName = talkName;
        OnNext();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnNext()
    {
        LevelCommand command = mRunner.PopCommand();
        if (command == null)
        {
            Hide();
            if (mEndEvent != null)
                mEndEvent();
            // Saves the name given to the latest Init call.
            Saver.Instance.AddNewTutorial(mTalkName);
        }
        else
        {
            ShowCommand(command);
        }
    }

    public void ClearShow() {
        Label_Left.text = string.Empty;
        Label_Right.text = string.Empty;
        // Alpha 0 hides both portraits, and ShowHead sets alpha back to 1 on the speaking side
        // only.
        Head_Left.GetComponent<EasyMotion2D.SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Head_Right.GetComponent<EasyMotion2D.SpriteRenderer>().color = new Color(1, 1, 1, 0);
    }

    public void ShowCommand(LevelCommand command)
    {
        ClearShow();
        // arg3 picks the side, "l" or "r"; any other value leaves both sides blank after
        // ClearShow. arg4 holds the text and arg1 the NPC id.
        string lr = command.mArgs["arg3"].ToString();
        if (lr == "l")
        {
            Label_Left.text = command.mArgs["arg4"].ToString();
            ShowHead(Head_Left, command.GetInt("arg1", 0));
        }
        else if (lr == "r")
        {
            Label_Right.text = command.mArgs["arg4"].ToString();
            ShowHead(Head_Right, command.GetInt("arg1", 0));
        }
    }

    public void ShowHead(SpriteAnimation spriteAnimation, int npcID)
    {
        string key = "Npc_" + npcID.ToString();
        spriteAnimation.GetComponent<EasyMotion2D.SpriteRenderer>().color = new Color(1, 1, 1, 1);
        // Clips are loaded on first use and cached on the animation under the key Npc_<id>. If the
        // resource is missing, Play is still called with that unregistered key.
        if (spriteAnimation[key] == null)
        {
            SpriteAnimationClip clip = Resources.Load<SpriteAnimationClip>("NPC/Npc_" + npcID.ToString());
            if (clip != null)
            {
                spriteAnimation.AddClip(clip, key);
            }
        }
        spriteAnimation.Play(key);
    }
}
