/*
 * Static helpers that map game events to sound paths and play them through OOAudioPlayer.
 * PlaySound turns an enum name into a folder path. The BGM and weapon helpers use fixed clip names
 * or pick one at random. Monster sounds take their names from the enemy animation table, and
 * PreloadEnemy loads all three of them in advance.
 */
using UnityEngine;

public class SoundPlayManager {
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// 本方法用于播放音效
	/// 如果音效还没有加载，这里会加载然后冲本地加载
	/// </summary>
	/// <param name="soundName">效果音的名字</param>
	public static void PlaySound (ESoundName soundName, float volume = 1) {
		// An enum name such as A_B_C becomes the path A/B/C, and the volume is scaled by the
		// player's setting: 0.5 with SoundVolume 0.8 plays at 0.4.
		string name = soundName.ToString();
		string[] parts = name.Split('_');
		string path = string.Empty;
		for (int i = 0; i < parts.Length; i ++) {
			if (i == parts.Length - 1) {
				path += parts[i];
			} else {
				path = path + parts[i] + "/";
			}
		}
		OOAudioPlayer.Instance.PlaySound(path, volume * OOAudioPlayer.Instance.SoundVolume);
	}
	
	public static void PlayGameBGM () {
		OOAudioPlayer.Instance.PlayMusic((string)DefensePirateTool.Choose("bg/bg2"));		
	}
	
	public static void PlayShopBGM () {
		// Returns early when bg3 is already playing, so reopening the shop does not restart the
		// music.
		if (OOAudioPlayer.Instance.mPlayingMusicName == ("bg/bg3")) {
			return;
		}
		OOAudioPlayer.Instance.PlayMusic("bg/bg3");
	}
	
	public static void PlayHited () {
		OOAudioPlayer.Instance.PlaySound((string)DefensePirateTool.Choose("player/hurt", "player/hurt_1"));
	}
	
	public static void PlayWeapon (int id) {
		// Ids with no case play nothing; 106 and 107 share one clip, and 109 starts a looping
		// sound.
		switch (id) {
			case 101: OOAudioPlayer.Instance.PlaySound((string)DefensePirateTool.Choose("weapon/fire_single_01", "weapon/fire_single_02")); break;
			case 102: OOAudioPlayer.Instance.PlaySound((string)DefensePirateTool.Choose("weapon/m16_01", "weapon/m16_02")); break;
			case 103: OOAudioPlayer.Instance.PlaySound((string)DefensePirateTool.Choose("weapon/m16_02", "weapon/m16_03")); break;
			case 104: OOAudioPlayer.Instance.PlaySound((string)DefensePirateTool.Choose("weapon/m16_01", "weapon/m16_02")); break;
			case 105: OOAudioPlayer.Instance.PlaySound((string)DefensePirateTool.Choose("weapon/m16_04", "weapon/m16_04")); break;
			case 106: OOAudioPlayer.Instance.PlaySound("weapon/106"); break;
			case 107: OOAudioPlayer.Instance.PlaySound("weapon/106"); break;
			case 109: OOAudioPlayer.Instance.PlaySoundLoop("weapon/Minigun_loop1", 0.2f); break;
			case 111: OOAudioPlayer.Instance.PlaySound("weapon/111"); break;
		}
	}
	
	public static void PlayAttack (int id) {
		OOAudioPlayer.Instance.PlaySound("monster/" + TableManager.GetEnemyAnimation(id).mSoundAttack);
	}
	
	public static void PlayMove (int id) {
		// Movement uses PlaySoundOnce, while attack and death use PlaySound.
		OOAudioPlayer.Instance.PlaySoundOnce("monster/" + TableManager.GetEnemyAnimation(id).mSoundMove);
	}
	
	public static void PlayDie (int id) {
		OOAudioPlayer.Instance.PlaySound("monster/" + TableManager.GetEnemyAnimation(id).mSoundDie);
	}
	
	public static void PreloadEnemy (int id) {
		// Loads the same three table sounds that PlayAttack, PlayMove and PlayDie play, so their
		// first use needs no loading.
		OOAudioPlayer.Instance.ReloadSound("monster/" + TableManager.GetEnemyAnimation(id).mSoundAttack);
		OOAudioPlayer.Instance.ReloadSound("monster/" + TableManager.GetEnemyAnimation(id).mSoundMove);
		OOAudioPlayer.Instance.ReloadSound("monster/" + TableManager.GetEnemyAnimation(id).mSoundDie);
	}
	
	public static void PreloadItem (int id) {
		
	}
	
	public static void PreloadWeapon (int id) {
		
	}
	
	public static void PreloadPlayer () {
		
	}
}
