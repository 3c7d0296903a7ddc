/// <summary>
/// 音频类别，AudioMgr.soundDict 的键
/// </summary>
public enum AudioCategory
{
    //音效
    swapSFX,
    powerTriggerSFX,
    powerInstantSFX,
    powerContinuEmergeSFX,
    powerContinuVanishSFX,
    powerDoorSFX,
    powerKeySFX,
    powerVortexSFX,
    powerFlowerSFX,
    powerFlowerWallSFX,
    powerLaserSFX,
    powerPerfMoveSFX,
    roleBlockedSFX,
    coinSFX,
    rolePurchaseSFX,
    watchAdSFX,

    //背景音乐
    menuBGM,
    runningBGM,
    redBGM,
    yellowBGM,
    greenBGM,
    blueBGM,
    purpleBGM,
    /// <summary>
    /// No values are given, so members are numbered in declaration order: swapSFX is 0, watchAdSFX
    /// 15, menuBGM 16 and failurBGM 23.
    /// </summary>
    failurBGM,
}
