/*
 * Holds the game's tuning values and running state as plain serializable fields, with no methods.
 * It covers logo durations, revive cost, ad reward and score multipliers, then per-colour role,
 * animation and camera speeds, then audio clips for each environment and power effect, and finally
 * distance, combo, coin and score counters. Values are read and written directly as fields. Fields
 * marked HideInInspector are hidden in the Unity inspector but still serialized.
 */
using UnityEngine;
using System;

#region ---------- 游戏数据类型 ----------
/// <summary>
/// 游戏数据类型
/// </summary>
[System.Serializable]
public class GameDataBase {
    #region ---------- 固定数据 ----------
    /// <summary>
    /// 安卓开场动画时间
    /// </summary>
    public float androidLogoTime;
    /// <summary>
    /// 苹果开场动画时间
    /// </summary>
    public float iphoneLogoTime;
    /// <summary>
    /// 复活单价
    /// </summary>
    public int reviveRequestCoin = 50;
    /// <summary>
    /// 观看一个广告的激励
    /// </summary>
    public int watchAdEarnGoldCount = 500;
    /// <summary>
    /// Initializers such as this 1.0 and the 0.1 below are only defaults. A value serialized into a
    /// scene or asset replaces them when it loads.
    /// </summary>
    public float comboIntervalTime = 1.0f;
    /// <summary>
    /// The default 0.1 is one tenth of comboIntervalTime's default of 1.0.
    /// </summary>
    public float perfectTurnIntervalTime = 0.1f;
    /// <summary>
    /// 距离得分倍数
    /// </summary>
    public int meterMultipleNum = 10;
    /// <summary>
    /// 连击得分倍数
    /// </summary>
    public int comboMultipleNum = 400;
    /// <summary>
    /// 转弯得分倍数
    /// </summary>
    public int changeModeMultipleNum = 300;
    /// <summary>
    /// Although hidden, the field is public and still serialized, so a value saved on an existing
    /// asset is kept instead of falling back to 1000.
    /// </summary>
    [HideInInspector]
    public int language = 1000;
    /// <summary>
    /// Unlike the saved-state fields below, this stays visible in the inspector, so its default of
    /// 3 can be overridden there.
    /// </summary>
    public int coinIncrement = 3;
    #endregion

    #region ---------- 动态保存数据 ----------
    /// <summary>
    /// 记录游戏次数（用于广告）
    /// </summary>
    [HideInInspector]
    public int playedNum = 0;
    /// <summary>
    /// tip交互记录
    /// </summary>
    [HideInInspector]
    public bool tipClickedBool = false;
    /// <summary>
    /// 广告游戏次数记录
    /// </summary>
    [HideInInspector]
    public int playedNumForAds;
    /// <summary>
    /// 广告购买记录
    /// </summary>
    [HideInInspector]
    public bool purchaseAD = false;

    #region ---------- 角色音效动画 ----------
    /// <summary>
    /// 角色运行速度
    /// </summary>
    public float roleRedSpeed;
    /// <summary>
    /// Each speed group has one entry per colour, Red, Green, Blue, Yellow and Purple, plus a
    /// Default. The animation speeds, camera speeds and environment clips use the same colour
    /// order.
    /// </summary>
    public float roleGreenSpeed;
    public float roleBlueSpeed;
    public float roleYellowSpeed;
    public float rolePurpleSpeed;
    public float roleDefaultSpeed;
    /// <summary>
    /// 角色动画播放速度
    /// </summary>
    public float roleRedAnimSpeed;
    public float roleGreenAnimSpeed;
    public float roleBlueAnimSpeed;
    public float roleYellowAnimSpeed;
    public float rolePurpleAnimSpeed;
    public float roleDefaultAnimSpeed;
    /// <summary>
    /// 镜头运行速度
    /// </summary>
    public float cameraRedSpeed;
    public float cameraGreenSpeed;
    public float cameraBlueSpeed;
    public float cameraYellowSpeed;
    public float cameraPurpleSpeed;
    public float cameraDefaultSpeed;
    /// <summary>
    /// Only the camera group has a Menu entry, which matches audioMenu among the clips. The role
    /// groups end at Default.
    /// </summary>
    public float cameraMenuSpeed;

    /// <summary>
    /// 每一种环境音效
    /// </summary>
    public AudioClip audioRed;
    public AudioClip audioGreen;
    public AudioClip audioBlue;
    public AudioClip audioYellow;
    public AudioClip audioPurple;
    public AudioClip audioMenu;
    /// <summary>
    /// Uses the field name auidoFailur as spelled; renaming it would lose values already serialized
    /// under that name.
    /// </summary>
    public AudioClip auidoFailur;
    /// <summary>
    /// 触发的技能
    /// </summary>
    public AudioClip audioSwapSFX;
    /// <summary>
    /// Each power effect has its own clip field. Any of them left unassigned stays null.
    /// </summary>
    public AudioClip audioPowerTriggerSFX;
    public AudioClip audioPowerInstantSFX;
    public AudioClip audioPowerContinuEmergeSFX;
    public AudioClip audioPowerContinuVanishSFX;
    public AudioClip audioPowerDoorSFX;
    public AudioClip audioPowerKeySFX;
    public AudioClip audioPowerVortexSFX;
    public AudioClip audioPowerFlowerSFX;
    public AudioClip audioPowerFlowerWallSFX;
    public AudioClip audioPowerLaserSFX;
    public AudioClip audioPowerPerfMoveSFX;

    public AudioClip audioRoleBlockedSFX;
    public AudioClip audioRolePurchaseSFX;

    /// <summary>
    /// Default values are not set here; clips come only from serialized assignment.
    /// </summary>
    public AudioClip audioCoinSFX;
    public AudioClip audioWatchAdSFX;
    #endregion
    #endregion
    #region ---------- 得分数据 ----------
    /// <summary>
    /// 距离得分数
    /// </summary>
    [HideInInspector]
    public int meters;
    /// <summary>
    /// 最高距离分
    /// </summary>
    [HideInInspector]
    public int topMeter;
    /// <summary>
    /// 连击得分数
    /// </summary>
    [HideInInspector]
    public int totalComboHit;
    /// <summary>
    /// 转弯得分数
    /// </summary>
    public int changeModeNum;
    /// <summary>
    /// 当前金币
    /// </summary>
    [HideInInspector]
    public int curCoinNum;
    /// <summary>
    /// 剩余金币
    /// </summary>
    [HideInInspector]
    public int coinNum;
    /// <summary>
    /// 总分
    /// </summary>
    [HideInInspector]
    public int totalScore;
    /// <summary>
    /// 最高分
    /// </summary>
    [HideInInspector]
    public int topScore;
    #endregion
}
#endregion
