/*
 * Barrier object that applies every action to all of its ItemAnimationControl children. Start
 * initializes them with id 208, plays ComeOut and queues Idle, and Update ticks each one. Attacked
 * replaces the base logic: a hit on a living Stoper plays Hit only when the first control is idle.
 * At zero HP it deregisters, plays Die and is destroyed 0.3 s later.
 */
using UnityEngine;

public class StoperLogic : AttackerObject
{

    public ItemAnimationControl[] mStopAnimations = null;

    void Start()
    {

        InitAnimation();
        PlayAnimation("ComeOut");
        PushAnimation("Idle");
        UpdateUI();
    }

    void Update()
    {
        foreach (ItemAnimationControl ctr in mStopAnimations)
        {
            ctr.OnUpdate();
        }
    }

    public void InitAnimation()
    {
        foreach (ItemAnimationControl ctr in mStopAnimations)
        {
            ctr.InitWithID(208);
        }
    }

    public void PlayAnimation(string aniName)
    {
        foreach (ItemAnimationControl ctr in mStopAnimations)
        {
            ctr.Play(aniName);
        }

    }

    public void PushAnimation(string aniName)
    {
        foreach (ItemAnimationControl ctr in mStopAnimations)
        {
            ctr.PlayQueue(aniName);
        }
    }

    public override void Attacked(float attack, EEnemyAttackType attackType = EEnemyAttackType.MeleeAttack, EnemyLogic enemy = null)
    {
        if (mType == EAttackerObjectType.Stoper)
        {
            // The HP check stops hits that land during the 0.3 s destroy delay from deregistering
            // it a second time.
            if (mHP > 0)
            {
                mHP -= Mathf.Min(mHP, (int)attack);
                UpdateUI();
                if (mHP <= 0)
                {
                    GameMainManager.Instance.RemoveStoper(this);
                    PlayAnimation("Die");
                    GameObject.Destroy(gameObject, 0.3f);
                }
                else
                {
                    if (mStopAnimations[0].mPlayingAnimation == "Idle")
                    {
                        PlayAnimation("Hit");
                        PushAnimation("Idle");
                    }
                }

            }

        }
    }


}
