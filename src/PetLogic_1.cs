/*
 * Pet behaviour driven by a countdown. Update lowers mAttackTick each frame. Once the tick is
 * negative and an enemy is within warning range on the right side, it plays Attack, queues Idle
 * and resets the countdown. The bullet is fired later, when the animation sends the Attack event
 * to SendMessage. SendMessage queries the range again and aims at the first enemy returned.
 */
using UnityEngine;

public class PetLogic_1 : PetLogicBase
{
    public PetLogic_1() { }

    public override void Start()
    {
        mAttackTick = mPetData.mAttackRate;
        mPetLogic.mAnimation.Play("Idle");

        Debug.Log("Pet Start... ");

    }

    public override void Update()
    {
        mAttackTick -= Time.deltaTime;
        if (mAttackTick < 0)
        {
            EnemyLogic[] enemys = GameMainManager.Instance.GetRangeEnemys(mPetLogic.transform.localPosition,
             mPetData.mWarnRange, (int)ESceneSide.Right, (int)ECrossRangeSide.Both, false);
            // With no enemy in range the tick stays negative, so this query repeats every frame
            // until one appears.
            if (enemys.Length > 0)
            {
                StartAttack();
                mAttackTick = mPetData.mAttackRate;
            }
        }

    }

    public void StartAttack()
    {
        mPetLogic.mAnimation.Play("Attack");
        mPetLogic.mAnimation.PlayQueue("Idle");
        mAttackTick = mPetData.mAttackRate;
    }

    public GameObject CreateBullet()
    {

        GameObject bullet = ResourcesLoader.CreateObject("Bullet_Pet");
        bullet.transform.parent = GameMainManager.Instance.Game_Layer;
        bullet.transform.localScale = Vector3.one;
        // The spawn point is a fixed offset from the pet in Game_Layer local units.
        bullet.transform.localPosition = mPetLogic.transform.localPosition + new Vector3(81, 25, 0);
        return bullet;
    }

    public override void SendMessage(string evnt)
    {
        if (evnt == "Attack")
        {
            EnemyLogic[] enemys = GameMainManager.Instance.GetRangeEnemys(mPetLogic.transform.localPosition,
                mPetData.mWarnRange, (int)ESceneSide.Right, (int)ECrossRangeSide.Both, false);
            if (enemys.Length > 0)
            {
                GameObject bullet = CreateBullet();
                PetBulletLogic logic = bullet.GetComponent<PetBulletLogic>();
                logic.Init(mPetData, enemys[0].mLogic);
            }
        }
    }

}
