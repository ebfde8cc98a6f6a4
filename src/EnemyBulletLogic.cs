/*
 * Drives one enemy bullet object. Init must run before Start so that the motion logic exists;
 * Start builds the motion and loads clips named by the bullet ID; each Update advances the logic,
 * which destroys the object on arrival.
 */
using UnityEngine;

public class EnemyBulletLogic : MoveObject2D 
{
    public EnemyBulletLogicBase mLogic;
    public AttackerObject mAttackObject;
    public EnemyLogic mEnemyLogic;
    public EasyMotion2D.SpriteAnimation mAnimation;
    private bool mIsInit = false;
    public void Init(CAttack attack, AttackerObject attackObject)
    {
        mAttackObject = attackObject;
        mLogic = EnemyBulletLogicBase.GetLogic(this, attack);
    }
        
    // Use this for initialization
    void Start () 
    {
        if(mLogic != null)
        {
            mLogic.OnStart();
            AnimationGroup animGroup = (AnimationGroup)Resources.Load("AnimationGroup/EnemyBullet/EnemyBullet_" + mLogic.mBulletData.mID, typeof(AnimationGroup));
            if(animGroup != null)
            {
                foreach(CAnimationGroup cAnim in animGroup.mAnimationGroup)
                {
                    mAnimation.AddClip(cAnim.mAnimationClip, cAnim.mAnimationName);
                }
            }
        }
    }
    
    /// <summary>
    /// Runs once, on the first Update after Start has added the clips, and plays Idle only if such
    /// a clip exists.
    /// </summary>
    private void Init()
    {
		if(mIsInit == true)
		{
			return;
		}
		mIsInit = true;
        if(mAnimation["Idle"] != null)
        {
            mAnimation.Play("Idle");
        }
    }
    
    // Update is called once per frame
    void Update () 
    {
        if(mLogic != null)
        {
            mLogic.OnUpdate();
        }
        // Runs after the logic update; Destroy is deferred to the end of the frame, so this still
        // runs on the arrival frame.
        Init();
    }

    public void DestroySelf()
    {
        GameObject.Destroy(this.gameObject);
    }

}
