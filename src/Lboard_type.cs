/// <summary>
/// 排行榜类型，以 int 传给 Android SDK
/// </summary>
public enum Lboard_type
{
    全榜,
}
