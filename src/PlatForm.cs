/// <summary>
/// 运行平台，由 GameRoot.Start 根据 Application.platform 设置
/// </summary>
public enum PlatForm
{
    editor,
    windows,
    iphone,
    android,
}
