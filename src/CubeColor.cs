/// <summary>
/// 方块颜色，ColorMgr.cubeColorDict 的键
/// </summary>
public enum CubeColor
{
    Default,
    Red,
    Yellow,
    Green,
    Purple,
    Blue,
}
