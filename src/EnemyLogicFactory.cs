/*
 * Picks an enemy's logic class by name through reflection, creates it and calls Init. If no class
 * named after the ID exists, it follows the table's mLogicBase chain until one does.
 */
using System;
using UnityEngine;

public class EnemyLogicFactory
{
    public EnemyLogicFactory()
    {
    }

    public static EnemyLogicBase GetEnemyLogic(EnemyLogic logic, int enemyID = 1)
    {
        int baseId = enemyID;

        System.Type t;
        if (enemyID == 1)
        {
            t = System.Type.GetType("EnemyLogic_1_new");
        }
        else
        {
            // Example: ID 48 resolves to EnemyLogic_48 at once. An ID with no class of its own
            // whose table entry has mLogicBase 6 resolves to EnemyLogic_6 on the first pass of the
            // loop.
            t = System.Type.GetType("EnemyLogic_" + baseId.ToString());
        }

        while (t == null)
        {
            // Each pass looks up the current baseId, not enemyID, so a chain of bases is followed
            // one hop per pass. A base of 0 becomes 1, and HasHitReaction is still checked against
            // the original enemyID.
            baseId = TableManager.GetEnemyData(baseId, false).mLogicBase;
            if (baseId == 0)
            {
                baseId = 1;
            }
            if (baseId == 1 && EnemyLogicBase.HasHitReaction(enemyID))
            {
                t = System.Type.GetType("EnemyLogic_1_new");
            }
            else
            {
                t = System.Type.GetType("EnemyLogic_" + baseId.ToString());
            }
        }

        if (t != null)
        {
            EnemyLogicBase el = (EnemyLogicBase)System.Activator.CreateInstance(t);
            el.Init(logic, enemyID);
            return el;
        }
        else
        {
            return null;
        }
    }
}
