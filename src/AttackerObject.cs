/*
 * Base for objects enemies can hit, holding HP and a label. Only the Stoper type takes damage
 * here: damage is clamped so HP stops at zero, and at zero the object is deregistered and
 * destroyed.
 */
using UnityEngine;
using EasyMotion2D;

public class AttackerObject : MoveObject2D
{
    public int mHP = 0;
    public EAttackerObjectType mType;
    public UILabel LabelHP;

    public virtual void UpdateUI()
    {
        LabelHP.text = mHP.ToString();
    }

    public virtual void Attacked(float attack, EEnemyAttackType attackType = EEnemyAttackType.MeleeAttack, EnemyLogic enemy = null)
    {
        if (mType == EAttackerObjectType.Stoper)
        {
            mHP -= Mathf.Min(mHP, (int)attack);
            UpdateUI();
            if (mHP <= 0)
            {
                GameMainManager.Instance.RemoveStoper(this);
                GameObject.Destroy(gameObject);
            }

        }

    }

}
