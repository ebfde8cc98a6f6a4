/*
 * Plays one clip on a sprite and shows a text label. Init stores the clip and text, and Start,
 * which runs after Init, registers the clip as "ShowAnimation" and plays it. Update restarts clips
 * that do not loop, so every clip repeats.
 */
using UnityEngine;

public class DemoSelectAnimation : MonoBehaviour 
{
	public EasyMotion2D.SpriteAnimation mAnimation;
	public TextMesh LabelText;
	public EasyMotion2D.SpriteAnimationClip mClip;
	string mText = string.Empty;
	
	bool mIsLoop;
	
	public void Init( EasyMotion2D.SpriteAnimationClip clip, string txt="")
	{
		mClip = clip;
		mIsLoop = clip.wrapMode == WrapMode.Loop? true:false;
		mText = txt;
	}
	
	void Start () 
	{
		mAnimation = GetComponent<EasyMotion2D.SpriteAnimation>();
		if( mClip != null )
		{
			mAnimation.AddClip( mClip, "ShowAnimation" );
			mAnimation.Play("ShowAnimation");
		}
		LabelText.text = mText;
	}
	
	void Update () 
	{
		// Looping clips repeat on their own; this restarts any other clip as soon as it finishes.
		if( !mIsLoop && mClip != null && !mAnimation.isPlaying)
		{
			mAnimation.Play("ShowAnimation");
		}
	}
}
