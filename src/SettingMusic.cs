/*
 * Toggles music on click and swaps this sprite's icon to match. Awake caches the sprite before
 * Start sets the icon from GameSetting.MusicIsOn.
 */
using UnityEngine;

public class SettingMusic : MonoBehaviour {
	
	private UISprite musicButton;
	
	void Awake()
	{
		musicButton = GetComponent<UISprite>();
	}
	
	void Start () 
	{
		if(GameSetting.MusicIsOn)
		{
			musicButton.spriteName = "icon_music_on" ;
		}
		else
		{
			musicButton.spriteName = "icon_music_off" ;
		}
	}
	
	void OnClick()
	{
		if(GameSetting.MusicIsOn)
		{
			musicButton.spriteName = "icon_music_off" ;
			GameSetting.TurnOffMusic();
		}
		else 
		{
			musicButton.spriteName = "icon_music_on" ;
			GameSetting.TurnOnMusic();
		}
	}
}
