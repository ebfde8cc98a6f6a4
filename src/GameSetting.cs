using UnityEngine;

/// <summary>
/// Language, music and sound switches, and pausing. The switches are kept as the audio player's
/// saved volumes (PlayerPrefs MusicVolume / SoundVolume), so they last between runs.
/// </summary>
public class GameSetting
{
	public static SystemLanguage InitLanguage = SystemLanguage.English;
	public static SystemLanguage SettingLanguage = SystemLanguage.English;

	public static bool MusicIsOn
	{
		get { return OOAudioPlayer.Instance.MusicVolume > 0f; }
	}

	public static bool SoundIsOn
	{
		get { return OOAudioPlayer.Instance.SoundVolume > 0f; }
	}

	public static void TurnOnMusic()
	{
		OOAudioPlayer.Instance.MusicVolume = 1f;
	}

	public static void TurnOffMusic()
	{
		OOAudioPlayer.Instance.MusicVolume = 0f;
	}

	public static void TurnOnSound()
	{
		OOAudioPlayer.Instance.SoundVolume = 1f;
	}

	public static void TurnOffSound()
	{
		OOAudioPlayer.Instance.SoundVolume = 0f;
	}

	public static void PauseGame()
	{
		Time.timeScale = 0f;
	}

	public static void ResumeGame()
	{
		Time.timeScale = 1f;
	}
}
