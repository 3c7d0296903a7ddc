/// <summary>
/// 角色数据，CSV/Role 的一行
/// A class, not a struct: entries in GameRoot.roleList are changed through the reference.
/// </summary>
public class RoleData
{
    public int id;
    public string name;
    //1 = 可用，只有可用的角色会加入 roleList
    public byte usable;
    //价格（金币）
    public int price;
    //1 = 已购买
    public byte enabled;
    //1 = 当前选中
    public byte active;
}
