/*
 * Wraps an EasyMotion2D sprite animation with the extra state the game needs: the playing clip's
 * name, a pause flag, a countdown set to the clip's length, a queue of clips to start when the
 * current one ends, and a one-shot message sent on finishing. Subclasses call OnStart and OnUpdate
 * from their own Start and Update. IsPlaying combines all of this to decide when a clip counts as
 * finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class SpriteAnimationControl : MonoBehaviour
{
    public SpriteAnimation     mAnimation;
    public SpriteRenderer mRender;
    public string mPlayingAnimation = String.Empty;
    
    public Queue<string> mQueue = new Queue<string>();
    
    public bool   mIsPausing = false;
    public bool   mIsSendMessage = false;
    public GameObject mObjectTarget;
    public string mMessage;
    public float mPlayingTick = 0f;
    
    public string AnimationName
    {
        get
        {
            return mPlayingAnimation;
        }
    }

    void Start()
    {
    }
    
    public void OnStart()
    {
        mAnimation = GetComponent<SpriteAnimation>();
        mRender = GetComponent<SpriteRenderer>();
    }

    public void OnUpdate()
    {
        // The countdown freezes while paused, so a resumed clip keeps its remaining time.
        if(mIsPausing == false && mPlayingTick > 0)
        {
            mPlayingTick -= Time.deltaTime;
        }
        // The finish message goes out before the queue is checked, so it fires for the clip that
        // just ended, not the next one.
        if(mIsSendMessage)
        {
            if(IsPlaying() == false)
            {
                mObjectTarget.SendMessage(mMessage);
                mIsSendMessage = false;
            }
        }
        if(IsPlaying() == false)
        {
            if(mQueue.Count > 0)
            {
                Play(mQueue.Dequeue());
            }
        }
    }
    
    public void SetMessage(string setMessage)
    {
        mIsSendMessage = true;
        mMessage = setMessage;
    }
    
    public void ClearMessage()
    {
        mIsSendMessage = false;
    }
    
    private void AddClip(SpriteAnimationClip animationClip, string animationName)
    {
        mAnimation.AddClip(animationClip, animationName);
    }
    
    void Update()
    {
        OnUpdate();
    }
    
    public bool IsOnceAnimation()
    {
        // A name with no clip, such as the empty string after Stop, counts as a once clip.
        if(mAnimation[mPlayingAnimation] != null)
        {
            if(mAnimation[mPlayingAnimation].wrapMode == WrapMode.Once || mAnimation[mPlayingAnimation].wrapMode == WrapMode.ClampForever)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }
    
    public bool IsPlaying()
    {
        if(mAnimation.isPlaying)
        {
            if(mIsPausing == true)
            {
                return false;
            }
            // Once and ClampForever clips count as finished when the countdown runs out, even if
            // the engine still reports them playing; looping clips stay playing.
            if(mPlayingTick <= 0)
            {
                if(IsOnceAnimation())
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
    
    public bool IsPlaying(string animationName)
    {
        return mAnimation.IsPlaying(animationName);
    }
    
    //动画定格时调用这个继续播放
    public void Play()
    {
        if(mIsPausing == true)
        {
            mIsPausing = false;
            mAnimation.Resume(mPlayingAnimation);
        }
    }
    
    //直接播放一个已经存在的动画
    public virtual void Play(string animationName)
    {
        // Asking for the clip already recorded only resumes it if paused and never restarts it;
        // use ForcePlay, or Stop first, to replay it.
        if(animationName == mPlayingAnimation)
        {
            Play();
            return;
        }
        mIsPausing = false;
        if (mAnimation != null)
        {
            mAnimation.Play(animationName);
            // Needs a state under this name; PlayerAnimationControl.PlayAnimation checks for one
            // first.
            mPlayingTick = mAnimation.animationStates[animationName].length;
        }
        
        mPlayingAnimation = animationName;
    }
    
    public void ForcePlay(string animationName)
    {
        // Stops every clip first, so the named clip restarts even when it is the one already
        // recorded.
        this.mAnimation.StopAll();
        mIsPausing = false;
        if (mAnimation != null)
        {
            mAnimation.Play(animationName);
            mPlayingTick = mAnimation.animationStates[animationName].length;
        }
        
        mPlayingAnimation = animationName;
    }
    
    public void PlayFade(string animationName)
    {
        mAnimation.CrossFade(animationName);
    }
    
    //如果当前动画在播放，就把这个动画丢进队列里等待。
    public virtual void PlayQueue(string animationName)
    {
        mQueue.Enqueue(animationName);
    }
    
    public void ClearQueue()
    {
        mQueue.Clear();
    }
    
    //动画播放完成后向某个物体发送指定信息
    public void Play (string animationName, GameObject targetObject, string message)
    {
        // Target and message are set after Play, and OnUpdate sends the message once IsPlaying
        // turns false.
        Play(animationName);
        mObjectTarget = targetObject;
        mMessage = message;
        mIsSendMessage = true;
    } 

    public void Pause()
    {
        if(mPlayingAnimation == String.Empty)
        {
            return;
        }
        mAnimation.Pause(mPlayingAnimation);
        mIsPausing = true;
    }

    public void Stop()
    {
        mAnimation.Stop();
        // Clearing the name lets a later Play of the same clip start afresh.
        mPlayingAnimation = String.Empty;
    }
    //接收动画帧事件，并调用事件调用者的OnAnimationEvent方法
    public void OnEvent(SpriteAnimationEvent aEvent)
    {
        // Forwards frame events to mObjectTarget as OnAnimationEvent with the event's string; no
        // receiver is required.
        mObjectTarget.SendMessage("OnAnimationEvent", aEvent.stringParameter, SendMessageOptions.DontRequireReceiver);
    }
}
