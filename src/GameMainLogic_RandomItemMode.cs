/*
 * Builds the LaBa panel for the current area. If a Talk resource exists for the stage and that
 * talk has not been passed yet, the talk is shown first. In that case the panel is created
 * off-screen, and StoryEnd, which is hooked to the talk's end event, moves the panel back to the
 * centre and unhooks itself.
 */
using UnityEngine;

public class GameMainLogic_RandomItemMode : GameMainLogic
{
    LaBaManager mLaBa;
    string mTalkName = string.Empty;

    public GameMainLogic_RandomItemMode(GameMainManager manager)
    {
        mManager = manager;
        InitLevelRunner();
    }

    public override void Start()
    {
        mTalkName = "Talk_" + GlobalVar.CurStageNum;
        if (Resources.Load("Talk/" + mTalkName) != null
            && !Saver.Instance.HasPassedTutorial(mTalkName))
        {
            PanelTalkManager.mEndEvent += StoryEnd;
            GlobalModule.Instance.ShowTalk(mTalkName);
            CreateLaBa(/*hide=*/true);
        }
        else
        {
            CreateLaBa();
        }
    }

    void CreateLaBa(bool hide = false)
    {
        GameObject laba = ResourcesLoader.CreateObject("LaBa");
        laba.transform.parent = GameObject.Find("Anchor_Center").transform;
        laba.transform.localScale = Vector3.one;
        laba.transform.localPosition = new Vector3(0, 0, -1000);
        laba.GetComponent<LaBaManager>().Init(GlobalVar.GetCurAreaNum());
        mLaBa = laba.GetComponent<LaBaManager>();

        if (hide)
        {
            // Moving the panel to 9999, 9999 hides it but leaves it active, and Init has already
            // run.
            laba.transform.localPosition = new Vector3(9999, 9999, -1000);
        }
    }

    public override void Update()
    {
        base.Update();
        RandomDuckUpdate();
    }

    void StoryEnd()
    {
        PanelTalkManager.mEndEvent -= StoryEnd;
        mLaBa.transform.localPosition = new Vector3(0, 0, -1000);
    }
}
