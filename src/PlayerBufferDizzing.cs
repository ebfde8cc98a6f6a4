/*
 * Stun effect that shows the player's Animation_Yun object from Start until End, lasting the given
 * number of seconds.
 */
using UnityEngine;
using EasyMotion2D;

public class PlayerBufferDizzing : PlayerBuffer
{
    public PlayerBufferDizzing(float bufferTime)
    {
        mBufferTime = bufferTime;
        mBufferType = EPlayerBufferType.Dizing;
    }

    public override void Start()
    {
        mLogic.Animation_Yun.SetActive(true);
    }

    public override void End()
    {
        mLogic.Animation_Yun.SetActive(false);
    }
}
