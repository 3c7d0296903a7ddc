/// <summary>
/// 地图（模式）类型
/// PowerColorCpnt casts 0..4 to this enum, so the five colours must stay first and in this order.
/// </summary>
public enum MapType
{
    Red,
    Green,
    Yellow,
    Blue,
    Purple,
    Default,
    Initial,
    simpleTest,
}
