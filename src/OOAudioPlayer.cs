/*
 * Plays background music on one looping AudioSource and short sounds on a fixed pool of ten effect
 * sources. It keeps volume settings in PlayerPrefs and can cache clips loaded from Resources under
 * "Audio/". The Instance getter creates the player object and its sources when no object named
 * OOAudioPlayer exists. Awake keeps that object across scene loads. Loop sounds are registered
 * with a countdown that Update lowers each frame. When the countdown runs out, the source is
 * stopped and the entry is removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class OOAudioPlayer : MonoBehaviour
{
    public AudioSource BGMPlayer;
    public List<AudioSource> SEPlayers = new List<AudioSource>();
    /// <summary>
    /// Maps each sound name to its countdown record, so at most one loop entry exists per name.
    /// </summary>
    public Dictionary<string, LoopSoundData> mLoopSoundList = new Dictionary<string, LoopSoundData>();
    
    public class LoopSoundData
    {
        public AudioSource source;
        public float mDelay = 0;
        public string mName = string.Empty;
        /// <summary>
        /// Lowers the countdown by dt. When it reaches zero or below, it stops the source, clears
        /// its loop flag and returns true so the caller can drop the entry.
        /// </summary>
        public bool IsEnd(float dt)
        {
            mDelay -= dt;
            if (mDelay <= 0)
            {
                source.loop = false;
                source.Stop();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Pitch applied to every effect started later through PlaySound(AudioClip, …).
    /// </summary>
    private float mPich = 1;
    /// <summary>
    /// The getter reads the saved value and defaults to 1. The setter changes sources that already
    /// exist and saves the value, and later PlaySound calls read it back.
    /// </summary>
    public float SoundVolume
    {
        get { return PlayerPrefs.GetFloat("SoundVolume", 1); }
        set
        {
            foreach (AudioSource src in SEPlayers)
            {
                src.volume = value;
            }
            PlayerPrefs.SetFloat("SoundVolume", value);
            PlayerPrefs.Save();
        }
    }

    public void SetAllSoundPich(float pitch)
    {
        mPich = pitch;
        foreach (AudioSource src in SEPlayers)
        {
            src.pitch = pitch;
        }
    }

    public float MusicVolume
    {

        get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
        set
        {
            BGMPlayer.volume = value;
            PlayerPrefs.SetFloat("MusicVolume", value);
            PlayerPrefs.Save();
        }
    }

    public string mSoundPath = string.Empty;
    public string mPlayingMusicName = string.Empty;
    private static volatile OOAudioPlayer mInstance = null;
    private Dictionary<string, AudioClip> mAcheDic = new Dictionary<string, AudioClip>();
#region Instance
    public static OOAudioPlayer Instance
    {
        get
        {
            if (mInstance == null)
            {
                // If an object named OOAudioPlayer already exists, its component is used as it is,
                // without building new child sources.
                GameObject go = GameObject.Find("OOAudioPlayer");
                if (go == null)
                {
                    go = new GameObject("OOAudioPlayer", typeof(OOAudioPlayer));
                    
                    mInstance = go.GetComponent<OOAudioPlayer>();
                    GameObject p = new GameObject("BGMPlayer", typeof(AudioSource));
                    p.transform.parent = go.transform;
                    p.GetComponent<AudioSource>().loop = true;
                    mInstance.BGMPlayer = p.GetComponent<AudioSource>();

                    for (int i = 0; i < 10; i++)
                    {
                        p = new GameObject("SEPlayer", typeof (AudioSource));
                        p.transform.parent = go.transform;
                        p.GetComponent<AudioSource>().loop = false;
                        mInstance.SEPlayers.Add(p.GetComponent<AudioSource>());
                    }
                    GlobalModule g = GlobalModule.Instance;
                   
                }
                mInstance = go.GetComponent<OOAudioPlayer>();
               
            }
            return mInstance;
        }
    }


    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        mSoundPath = "Audio/";
    }

    void Start()
    {
       
    }
#endregion

    void Update()
    {
        foreach (string name in mLoopSoundList.Keys)
        {
            LoopSoundData data = mLoopSoundList[name];
            if (data.IsEnd(Time.deltaTime))
            {
                // The break right after Remove is required because changing the dictionary
                // invalidates the foreach enumerator. As a result, at most one ended loop is
                // removed each frame.
                mLoopSoundList.Remove(name);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first pool source that has no clip or is not playing. It returns null when all
    /// ten are busy, and then callers play nothing and return null.
    /// </summary>
    AudioSource FreeSEPlayer
    {
        get
        {
            foreach (AudioSource src in SEPlayers)
            {
                if (src.clip == null || (src.isPlaying == false))
                {
                    return src;
                }
            }
            return null;
        }
    }
#region 创建刚播放的

    public AudioSource PlaySound(string soundName)
    {
        AudioClip audioClip = GetAudioClip(soundName);
        if (audioClip != null)
        {
            return PlaySound(audioClip, SoundVolume, false);
        }
        return null;
    }

    /// <summary>
    /// 音频只会播一次
    /// </summary>
    public AudioSource PlaySoundOnce(string soundName)
    {
        AudioClip audioClip = GetAudioClip(soundName);
        if (audioClip != null)
        {
            foreach (AudioSource src in SEPlayers)
            {
                // If this clip is already playing on any pool source, that source is returned and
                // no second copy is started.
                if (src.clip == audioClip && src.isPlaying )
                {
                    return src;
                }
            }
            return PlaySound(soundName);
        }
        return null;
    }

    public AudioSource PlaySoundLoop(string soundName, float delay)
    {
        // Calling again with the same name only resets the countdown. Example: calling every frame
        // with delay 0.5 keeps the sound looping until 0.5 seconds after the last call.
        if (mLoopSoundList.ContainsKey(soundName))
        {
            mLoopSoundList[soundName].mDelay = delay;
            return mLoopSoundList[soundName].source;
        }
        AudioClip audioClip = GetAudioClip(soundName);
        if (audioClip != null)
        {
            AudioSource src = PlaySound(audioClip, SoundVolume, true);
            if (src != null)
            {
                LoopSoundData data = new LoopSoundData();
                data.mDelay = delay;
                data.mName = soundName;
                data.source = src;
                mLoopSoundList[soundName] = data;
                
            }
            return src;
        }
        return null;

    }

    public AudioSource PlaySound(string soundName, float volumeValue)
    {
        AudioClip audioClip = GetAudioClip(soundName);
        if (audioClip != null)
        {
            return PlaySound(audioClip, volumeValue, false);
        }
        return null;
    }
    public AudioSource PlayMusic(string musicName)
    {
        // Returns early when the name matches the last music started through this method.
        // StopMusic resets mPlayingMusicName, so a later call with the same name plays again.
        if (mPlayingMusicName == musicName)
        {
            return BGMPlayer;
        }
        AudioClip audioClip = GetAudioClip(musicName);
        if (audioClip != null)
        {
             mPlayingMusicName = musicName;
            PlayMusic(audioClip, MusicVolume);
            return BGMPlayer;
            
        }
        return null;
    }

    /// <summary>
    /// 会无条件播放音乐
    /// </summary>
    public AudioSource ForcePlayMusic(string musicName)
    {
        // Does not check or update mPlayingMusicName, so it always restarts the given clip.
        AudioClip audioClip = GetAudioClip(musicName);
        if (audioClip != null)
        {
            PlayMusic(audioClip, MusicVolume);
            return BGMPlayer;

        }
        return null;
    }

    AudioSource PlaySound(AudioClip audioClip,float volumeValue,bool isLoop)
    {
        AudioSource src = FreeSEPlayer;
        if (src != null)
        {
            src.clip = audioClip;
            src.Play();
            src.volume = volumeValue;
            src.loop = isLoop;
            src.pitch = mPich;
            return src;
        }
        return null;
    }

    private bool PlayMusic(AudioClip audioClip, float volumeValue)
    {
        // Both branches set the volume and call Play, so the clip restarts even when it is already
        // assigned.
        if (BGMPlayer.clip != audioClip)
        {
            BGMPlayer.clip = audioClip;
            BGMPlayer.volume = volumeValue;
            BGMPlayer.Play();
            return true;
        }
        else
        {
            BGMPlayer.volume = volumeValue;
            BGMPlayer.Play();
            return true;
        }
    }

#endregion
#region 停止
    /// <summary>
    /// 停止全部的音频
    /// </summary>
    public void StopAllSound()
    {
        foreach (AudioSource src in SEPlayers)
        {
            if (src.clip != null && src.isPlaying)
            {
                src.Stop();
                src.loop = false;
            }
        }
        mLoopSoundList.Clear();
    }
    /// <summary>
    /// 停止音乐
    /// </summary>
    public void StopMusic()
    {
        BGMPlayer.clip = null;
        BGMPlayer.Stop();
        mPlayingMusicName = string.Empty;
    }
#endregion

    public void OnLevelWasLoaded(int idx)
    {
        // The scene named GameMain leads to SoundPlayManager.PlayGameBGM, and every other scene
        // leads to PlayShopBGM.
        if (Application.loadedLevelName == "GameMain")
        {
            SoundPlayManager.PlayGameBGM();
        }
        else
        {
            SoundPlayManager.PlayShopBGM();
        }
    }

    /// <summary>
    /// Preloads a clip into the cache. A path that is already cached is skipped, and a clip that
    /// fails to load is not stored.
    /// </summary>
    public void ReloadSound(string path)
    {
        if (mAcheDic.ContainsKey(path))
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>(mSoundPath + path);
        if (clip != null)
        {
            mAcheDic[path] = clip;
        }
    }

    /// <summary>
    /// Uses the cache when it holds the path. Otherwise it loads from Resources each time without
    /// storing the result, and it returns null when the load finds nothing.
    /// </summary>
    private AudioClip GetAudioClip(string path)
    {
        if ( mAcheDic.ContainsKey(path))
        {
            return mAcheDic[path];
        }
        return Resources.Load<AudioClip>(mSoundPath + path);
    }


    public void FreeAche()
    {
        mAcheDic.Clear();
    }
}
