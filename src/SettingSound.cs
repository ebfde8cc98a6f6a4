/*
 * Toggles sound effects on click and swaps this sprite's icon to match. Awake caches the sprite
 * before Start sets the icon from GameSetting.SoundIsOn.
 */
using UnityEngine;
public class SettingSound : MonoBehaviour {

	private UISprite soundButton;
	
	void Awake()
	{
		soundButton = GetComponent<UISprite>();
	}
	
	void Start () 
	{
		if(GameSetting.SoundIsOn)
		{	
			soundButton.spriteName = "icon_sound_on" ;
		}
		else
		{
			soundButton.spriteName = "icon_sound_off";
		}
	}
	
	void OnClick()
	{
		if(GameSetting.SoundIsOn)
		{
			soundButton.spriteName = "icon_sound_off";
			GameSetting.TurnOffSound();
		}
		else
		{
			soundButton.spriteName = "icon_sound_on";
			GameSetting.TurnOnSound();
		}
 	}
}
