/*
 * Plays named clips through a reusable pool of audio sources and keeps music and effect on/off
 * switches saved in PlayerPrefs. PlaySound finds the clip in haveClip, loading it from Resources
 * on first use, and takes a source from GetAudioSource. It plays the clip unless its channel is
 * off. SetSourceState stores a switch and, for music, stops or resumes sources; GetSourceState
 * reads saved switches lazily. Other scripts reach the instance through zSound.
 */
using UnityEngine;
using System.Collections.Generic;

public enum SourceType {
    Bg,
    Fx,
}

/// <summary>
/// 声音管理
/// </summary>
public class ZSound : MonoBehaviour {

    /// <summary>
    /// Every source this manager has made; GetAudioSource adds to it and nothing in this class
    /// removes entries.
    /// </summary>
    public List<AudioSource> haveSource = new List<AudioSource>();
    /// <summary>
    /// Clips already loaded, searched by the name PlaySound was called with, so each resource is
    /// loaded once.
    /// </summary>
    public List<ZAudioClip> haveClip = new List<ZAudioClip>();

    /// <summary>
    /// 替代source的预设物体类型
    /// </summary>
    public AudioSource sourcePre;

    public bool closeSound;

    public static ZSound zSound;

    //---背景播放状态---

    //背景声音开启  
    protected int bgState   = -1;
    //事件声音开关
    protected int fxState   = -1;
    //声音状态
    protected int stopIndext = 1;

    /// <summary>
    /// Sets the static instance and builds the child template AudioSource that GetAudioSource
    /// clones; users of zSound must run after this Awake.
    /// </summary>
    void Awake() {
        zSound              = this;
        GameObject SourcePreObject  = new GameObject();
        SourcePreObject.name        = "SourcePre";
        SourcePreObject.transform.parent  = transform;
        SourcePreObject.transform.localPosition = new Vector3(0, 0, 0);
        sourcePre           = SourcePreObject.AddComponent<AudioSource>();
    }

	void Start () {
	
	}

    /// <summary>
    /// 播放声音
    /// </summary>
    public float PlaySound(string Name, bool IsLoop, SourceType StateType, string Path) {

        // Called for its side effect: it loads this channel's saved switch on first use, so the
        // checks below see 0 or 1 rather than -1.
        GetSourceState(StateType);
        
        // The source and its loop flag are set before the mute check, so a muted looping Bg clip
        // keeps a looping source that PlayeSound starts once music is switched on.
        AudioSource AudioSourceState = GetAudioSource();
        AudioSourceState.loop = IsLoop;

        ZAudioClip AudioClipState;

        for (int i = 0; i < haveClip.Count; i++) {
            AudioClipState = haveClip[i];

            //查找已有的音效
            if (AudioClipState.name == Name) {
                AudioSourceState.clip = AudioClipState.clip;
                // A channel that is off returns 0 instead of the length; stopIndext of 0 mutes
                // both channels.
                if ((StateType == SourceType.Bg && bgState == 0) || 
                    StateType == SourceType.Fx && fxState == 0 || 
                    stopIndext == 0) {
                    return 0;
                }
                AudioSourceState.Play();
                // Length in seconds, e.g. 2.5 for a 2.5 s clip, so callers can time what follows.
                return AudioClipState.clip.length;
            }
        }

        //添加新音效
        AudioClipState = new ZAudioClip();
        AudioClipState.name = Name;
        // Path and Name are joined as given, e.g. "Sound/" and "Button" give "Sound/Button".
        Object LoadObject   = Resources.Load(Path + Name);
        // A missing resource is not cached, so the load is tried again on the next call, and 0 is
        // returned.
        if (LoadObject != null) {
            AudioClipState.clip = (AudioClip)LoadObject;
            haveClip.Add(AudioClipState);

            if (AudioClipState.name == Name) {
                AudioSourceState.clip = AudioClipState.clip;

                if ((StateType == SourceType.Bg && bgState == 0) ||
                    StateType == SourceType.Fx && fxState == 0 || stopIndext == 0) {
                    return 0;
                }

                AudioSourceState.Play();
                return AudioClipState.clip.length;
            }
        }

        //---没有的---

        return 0;
    }

    /// <summary>
    /// 获取可用的声音源
    /// </summary>
    public AudioSource GetAudioSource() {

        // Only idle non-looping sources are reused; looping ones stay reserved for PlayeSound.
        for (int i = 0; i < haveSource.Count; i++) {
            if (!haveSource[i].loop && !haveSource[i].isPlaying) {
                return haveSource[i];
            }
        }

        // No free source: clone the template beside it, add it to the pool, and clear playOnAwake
        // so it stays silent until Play.
        AudioSource AddSource = Instantiate(sourcePre);
        AddSource.transform.parent  = sourcePre.transform.parent;
        AddSource.transform.position    = sourcePre.transform.position;
        AddSource.playOnAwake   = false;
        haveSource.Add(AddSource);

        return AddSource;
    }

    /// <summary>
    /// 设置声音播放状态
    /// </summary>
    public void SetSourceState(SourceType StateType, int SourceState) {
        // Each switch is saved at once, so it holds across sessions.
        switch (StateType) {
            //back
            case SourceType.Bg:
                bgState = SourceState;
                PlayerPrefs.SetInt("bgState", SourceState);
                PlayerPrefs.Save();
                break;

            //event
            case SourceType.Fx:
                fxState = SourceState;
                PlayerPrefs.SetInt("fxState", SourceState);
                PlayerPrefs.Save();
                break;
        }

        // Turning the music off stops all sources, and turning it on resumes the looping ones;
        // the effect switch mutes the effects played after it.
        if (StateType == SourceType.Bg) {
            switch (SourceState) {
                    //closed
                case 0:
                    StopSound();
                    break;

                    //open
                case 1:
                    PlayeSound();
                    break;
            }
        }
    }

    /// <summary>
    /// 播放
    /// </summary>
    private void PlaySound(List<AudioSource> StateSource) {
        for (int i = 0; i < StateSource.Count; i++) {
            StateSource[i].Play();
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    private void PauseSound(List<AudioSource> StateSource) {
        for (int i = 0; i < StateSource.Count; i++) {
            StateSource[i].Pause();
        }
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void StopSound() {
        for (int i = 0; i < haveSource.Count; i++) {
            if (haveSource[i].isPlaying) {
                haveSource[i].Stop();
            }
        }
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void StopSound(string Name) {
        for (int i = 0; i < haveSource.Count; i++) {
            // Matches the AudioClip asset name, not the name the clip was cached under in
            // haveClip.
            if (haveSource[i].clip != null && haveSource[i].clip.name == Name) {
                haveSource[i].Stop();
            }
        }
    }

    /// <summary>
    /// 播放循环声音
    /// </summary>
    public void PlayeSound() {
        for (int i = 0; i < haveSource.Count; i++) {
            if (haveSource[i].loop) {
                haveSource[i].Play();
            }
        }
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void PlaySound(string Name) {
        for (int i = 0; i < haveSource.Count; i++) {
            if (haveSource[i].clip != null && haveSource[i].clip.name == Name) {
                haveSource[i].Play();
            }
        }
    }

    //---功能性函数---

    /// <summary>
    /// 获取循环播放音乐状态
    /// </summary>
    /// <param name="StateType">状态类型</param>
    /// <returns>返回对应状态</returns>
    public int GetSourceState(SourceType StateType) {
        // A key missing from PlayerPrefs is created as 1, so sound starts on; an unknown type
        // gives -1.
        switch (StateType) {
            case SourceType.Bg:
                if (bgState == -1) {
                    bgState = GetPrefs("bgState", 1);
                }
                return bgState;


            case SourceType.Fx:
                if (fxState == -1) {
                    fxState = GetPrefs("fxState", 1);
                }
                return fxState;
            default:
                return -1;
        }
    }

    /// <summary>
    /// 设置总声音状态
    /// </summary>
    public void SetSoundState(int State) {
        
    }

    /// <summary>
    /// 获取配置状态，没有就新建
    /// </summary>
    /// <param name="State">状态需求</param>
    /// <returns>配置状态的数据</returns>
    public int GetPrefs(string State, int Default) {
        if (PlayerPrefs.HasKey(State)) {
            return PlayerPrefs.GetInt(State);
        } else {
            PlayerPrefs.SetInt(State, Default);
            PlayerPrefs.Save();
            return Default;
        }
    }
}

/// <summary>
/// Pairs a loaded clip with the name PlaySound looked it up by, which can differ from clip.name.
/// </summary>
public class ZAudioClip {
    public AudioClip clip;
    public string name     = string.Empty;
    public ZAudioClip(AudioClip StateClip, string Name){
        clip = StateClip;
        name = Name;
    }

    public ZAudioClip() {
 
    }
}
