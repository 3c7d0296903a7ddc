/// <summary>
/// 背景颜色，ColorMgr.bgColorDict 的键
/// </summary>
public enum BGColor
{
    Default,
    Red,
    Yellow,
    Green,
    Purple,
    Blue,
}
