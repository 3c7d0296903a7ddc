/// <summary>
/// 看完广告后的奖励
/// </summary>
public enum WatchAdConsequence
{
    None,
    Revive,
    Coin,
}
