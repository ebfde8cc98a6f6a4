/*
 * Plays a UI sound at the inspector volume on click. audioType is not serialized, so it starts as
 * the common button sound unless code changes it.
 */
using UnityEngine;

public class PlaySoundOnClick : MonoBehaviour {

	[System.NonSerialized]
	public ESoundName audioType = ESoundName.ui_CommonButton;
	
	[Range(0.0f, 1.0f)]
	public float volume = 1.0f;

	void OnClick()
	{
		Play (audioType);
	}

	public void Play(ESoundName type)
	{
        SoundPlayManager.PlaySound(type, volume);
	}

}
