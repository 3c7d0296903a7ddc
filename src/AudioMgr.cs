/*
 * Keeps one looping music source and one one-shot effect source on the main camera, and plays
 * clips looked up by category from a static table. Init must run first. It fills the table from
 * GameRoot's data and creates both sources, and the play, mute and switch methods all dereference
 * those sources. Every category play request goes through PlayBGM or PlaySFX, which always assign
 * the clip but start it only while the sound flag is on. SwitchSound changes that flag, the music
 * mute and the global listener volume together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音频控制
/// </summary>
public class AudioMgr
{
    /// <summary>
    /// Filled by Init. Dictionary.Add throws on a repeated category, so a second Init call fails
    /// partway through.
    /// </summary>
    public static Dictionary<AudioCategory, AudioClip> soundDict = new Dictionary<AudioCategory, AudioClip>();    //存储场景使用音频
    /// <summary>
    /// Holds the last clip started by either source, so after an effect plays it no longer names
    /// the music.
    /// </summary>
    public static AudioClip curClip;  //当前音频剪辑
    /// <summary>
    /// Set true by Init and changed only by SwitchSound; Mute and UnMute leave it alone.
    /// </summary>
    private static bool _isSoundOn;  //是否打开了声音
    public static bool isSoundOn
    {
        get
        {
            return _isSoundOn;
        }
    }  //是否打开了声音

    /// <summary>
    /// Created in Init with looping on, so a music clip repeats until another clip replaces it.
    /// </summary>
    private static AudioSource bgm; //背景音乐音频源
    /// <summary>
    /// There is a single effect source, so starting a new effect swaps its clip and cuts off any
    /// effect still playing.
    /// </summary>
    private static AudioSource sfx; //特效音音频源

    //关闭音乐
    public static void Mute()
    {
        // Only the source mute flags change and isSoundOn keeps its value, so later play calls
        // still start clips, unheard until UnMute.
        bgm.mute = true;
        sfx.mute = true;
    }

    //打开音乐
    public static void UnMute()
    {
        // AudioListener.volume is not touched, so after SwitchSound(false) the sources stay
        // inaudible even when unmuted here.
        bgm.mute = false;
        sfx.mute = false;
    }


    /// <summary>
    /// 根据枚举类型获取音频剪辑
    /// </summary>	
    public static AudioClip GetAudioClip(AudioCategory category)
    {
        // Throws KeyNotFoundException for a category Init never added. A null clip that was added
        // is returned as null.
        return soundDict[category];
    }

    public static void PlayRunningBGM()
    {
        PlayBGM(AudioCategory.runningBGM);
    }

    public static void PlayRedBgm()
    {
        PlayBGM(AudioCategory.redBGM);
    }

    public static void PlayYellowBgm()
    {
        PlayBGM(AudioCategory.yellowBGM);
    }

    public static void PlayGreenBgm()
    {
        PlayBGM(AudioCategory.greenBGM);
    }

    public static void PlayBlueBgm()
    {
        PlayBGM(AudioCategory.blueBGM);
    }

    public static void PlayPurpleBgm()
    {
        PlayBGM(AudioCategory.purpleBGM);
    }

    /// <summary>
    /// 重载播放背景音乐
    /// 自动切换背景音乐使用
    /// </summary>
    public static void PlayRunningBGM(AudioClip clip)
    {
        // Takes the clip directly, so it needs no table entry. Like the category methods, it
        // always assigns the clip and plays it only while sound is on.
        bgm.clip = clip;
        if (isSoundOn)
        {
            bgm.Play();
            curClip = bgm.clip;
        }
    }

    /// <summary>
    /// 播放主菜单背景音乐
    /// </summary>
    public static void PlayMenuBGM()
    {
        PlayBGM(AudioCategory.menuBGM);
    }

    /// <summary>
    /// 播放失败界面背景音乐
    /// </summary>
    public static void PlayFailurBGM()
    {
        PlayBGM(AudioCategory.failurBGM);
    }

    /// <summary>
    /// 声音开关
    /// </summary>
    public static void SwitchSound(bool soundEnable)
    {
        // Only the music source is muted, but a listener volume of 0 silences the effect source
        // too. Example: SwitchSound(false) gives bgm.mute true, flag false and volume 0.
        // SwitchSound(true) reverses all three and then starts the stored music clip if the source
        // is idle.
        bgm.mute = !soundEnable;
        _isSoundOn = soundEnable;
        AudioListener.volume = soundEnable ? 1 : 0;
        // Music asked for while the sound was off was never started.
        if (soundEnable && !bgm.isPlaying)
        {
            bgm.Play();
            curClip = bgm.clip;
        }
    }

    /// <summary>
    /// 产生障碍物SFX
    /// </summary>
    public static void PlaySwapSFX()
    {
        PlaySFX(AudioCategory.swapSFX);
    }

    /// <summary>
    /// 优化走动SFX
    /// </summary>
    public static void PlayPowerPerfMoveSFX()
    {
        PlaySFX(AudioCategory.powerPerfMoveSFX);
    }

    /// <summary>
    /// 钥匙SFX
    /// </summary>
    public static void PlayPowerKeySFX()
    {
        PlaySFX(AudioCategory.powerKeySFX);
    }

    /// <summary>
    /// 持续出现SFX
    /// </summary>
    public static void PlaypowerContinuEmergeSFX()
    {
        PlaySFX(AudioCategory.powerContinuEmergeSFX);
    }

    public static void Init()
    {
        // Sound starts enabled on every Init, whatever SwitchSound set before.
        _isSoundOn = true;

        AddToSoundDict(AudioCategory.swapSFX, GameRoot.instance.testData.audioSwapSFX);   //替换
        AddToSoundDict(AudioCategory.powerTriggerSFX, GameRoot.instance.testData.audioPowerTriggerSFX); //能力_触发
        AddToSoundDict(AudioCategory.powerInstantSFX, GameRoot.instance.testData.audioPowerInstantSFX); //能力_立即
        AddToSoundDict(AudioCategory.powerContinuEmergeSFX, GameRoot.instance.testData.audioPowerContinuEmergeSFX); //能力_持续出现
        AddToSoundDict(AudioCategory.powerContinuVanishSFX, GameRoot.instance.testData.audioPowerContinuVanishSFX); //能力_持续消失
        AddToSoundDict(AudioCategory.powerDoorSFX, GameRoot.instance.testData.audioPowerDoorSFX); //能力_门
        AddToSoundDict(AudioCategory.powerKeySFX, GameRoot.instance.testData.audioPowerKeySFX); //能力_钥匙
        AddToSoundDict(AudioCategory.powerVortexSFX, GameRoot.instance.testData.audioPowerVortexSFX); //能力_漩涡
        AddToSoundDict(AudioCategory.powerFlowerSFX, GameRoot.instance.testData.audioPowerFlowerSFX); //能力_花
        AddToSoundDict(AudioCategory.powerFlowerWallSFX, GameRoot.instance.testData.audioPowerFlowerWallSFX); //能力_花墙
        AddToSoundDict(AudioCategory.powerLaserSFX, GameRoot.instance.testData.audioPowerLaserSFX); //能力_激光
        AddToSoundDict(AudioCategory.powerPerfMoveSFX, GameRoot.instance.testData.audioPowerPerfMoveSFX); //能力_优化走动
        AddToSoundDict(AudioCategory.roleBlockedSFX, GameRoot.instance.testData.audioRoleBlockedSFX); //角色遇到障碍物
        AddToSoundDict(AudioCategory.coinSFX, GameRoot.instance.testData.audioCoinSFX); //金币购买
        AddToSoundDict(AudioCategory.rolePurchaseSFX, GameRoot.instance.testData.audioRolePurchaseSFX); //皮肤购买
        AddToSoundDict(AudioCategory.watchAdSFX, GameRoot.instance.testData.audioWatchAdSFX); //广告

        AddToSoundDict(AudioCategory.menuBGM, GameRoot.instance.testData.audioMenu);
        // runningBGM and greenBGM are filled from the same clip field, so both categories play the
        // same music.
        AddToSoundDict(AudioCategory.runningBGM, GameRoot.instance.testData.audioGreen);
        AddToSoundDict(AudioCategory.redBGM, GameRoot.instance.testData.audioRed);
        AddToSoundDict(AudioCategory.yellowBGM, GameRoot.instance.testData.audioYellow);
        AddToSoundDict(AudioCategory.greenBGM, GameRoot.instance.testData.audioGreen);
        AddToSoundDict(AudioCategory.blueBGM, GameRoot.instance.testData.audioBlue);
        AddToSoundDict(AudioCategory.purpleBGM, GameRoot.instance.testData.audioPurple);
        AddToSoundDict(AudioCategory.failurBGM, GameRoot.instance.testData.auidoFailur);

        //添加音频源
        bgm = Camera.main.gameObject.AddComponent<AudioSource>();
        // playOnAwake is off so nothing sounds until a play call. The music source loops, while
        // the effect source below plays each clip once.
        bgm.playOnAwake = false;
        bgm.loop = true;
        bgm.rolloffMode = AudioRolloffMode.Linear;

        sfx = Camera.main.gameObject.AddComponent<AudioSource>();
        sfx.playOnAwake = false;
        sfx.loop = false;
        sfx.rolloffMode = AudioRolloffMode.Linear;

    }

    //添加音频剪辑到字典中
    static void AddToSoundDict(AudioCategory category, AudioClip clip)
    {
        // A missing clip is reported only on the editor platform and is still stored. Play calls
        // for that category then assign a null clip instead of throwing.
        if (clip == null && GameRoot.instance.platform == PlatForm.editor)
        {
            Debug.LogError("没有" + category + "的音频剪辑");
        }
        soundDict.Add(category, clip);
    }

    /// <summary>
    /// 改变
    /// </summary>
    static void PlayBGM(AudioCategory audio)
    {
        // Example: with sound off, PlayMenuBGM stores the menu clip without playing it. A later
        // SwitchSound(true) finds the source idle and starts that clip.
        bgm.clip = soundDict[audio];
        if (isSoundOn)
        {
            bgm.Play();
            curClip = bgm.clip;
        }
    }

    /// <summary>
    /// 播放效果音
    /// </summary>
    public static void PlaySFX(AudioCategory audio)
    {
        // Calling Play after assigning the clip restarts it from the beginning, even when the same
        // effect is already playing.
        sfx.clip = soundDict[audio];
        if (isSoundOn)
        {
            sfx.Play();
            curClip = sfx.clip;
        }
    }

    //角色限制激光使用
    private static byte inLaserNum;
}
