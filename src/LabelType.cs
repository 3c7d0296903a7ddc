/// <summary>
/// 加分标签类型
/// </summary>
public enum LabelType
{
    PerfectMove,
    ChangeMode,
}
