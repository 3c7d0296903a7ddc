/// <summary>
/// 角色状态机的状态，用于 RoleState.OnSwitch
/// </summary>
public enum RoleStatus
{
    Idle,
    VerticalMove,
    HorizontalMove,
    Dead,
}
