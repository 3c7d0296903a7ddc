/// <summary>
/// 角色射线检测用的常量
/// </summary>
public static class ConstValue
{
    //红色射线（DetectSurroundWall）起点偏移，RoleCpnt.ChangeMode 按模式修改
    //初始值为 Default 模式的值
    public static float rayDeltaXLeft = 0.205f;
    /// <summary>
    /// These four are static fields, not const, so they can be overwritten at run time; every
    /// reader then shares the same current values.
    /// </summary>
    public static float rayDeltaXRight = 0.205f;
    public static float rayDeltaYUp = 0.51f;
    public static float rayDeltaYDown = 0.07f;

    //红色射线长度
    public const float rayRedLength = 0.5f;

    //绿色射线（移动状态中的前方检测）长度及修正
    public const float rayGreenLength = 0.27f;
    public const float rayGreenAmend = 0.02f;

    //角色中心相对脚底的高度
    public const float positionDelta = 0.27f;
    //两条平行绿色射线到中心的距离
    public const float positionDeltaDistanceBetween = 0.2f;
}
