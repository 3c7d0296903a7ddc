/// <summary>
/// 商店里的金币购买项
/// </summary>
public enum PurchaseItem
{
    One,
    Two,
    Three,
    Four,
}
