/// <summary>
/// 输入方向，center 表示没有输入
/// </summary>
public enum InputDirection
{
    up,
    down,
    left,
    right,
    center,
}
