/*
 * Resting role state: entry plays the looping idle animation and zeroes both speeds. Each update
 * leaves for HorizontalMove when curSpeedX becomes non-zero, and otherwise for VerticalMove when
 * curSpeedY does, so horizontal movement wins a tie.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleIdle : RoleState
{
    public RoleIdle(RoleCpnt role, RoleState state)
    {
        this.role = role;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter()
    {
        role.skAnim.timeScale = 1 * role.animSpeed;
        role.SetAnim("idle", true);
        role.curSpeedX = 0;
        role.curSpeedY = 0;
    }
    public override void OnExit()
    {

    }
    public override void OnReturn()
    {

    }
    public override void OnUpdate()
    {
        if (role.curSpeedX != 0)
        {
            role.curState.OnSwitch(RoleStatus.HorizontalMove);
        }
        else if (role.curSpeedY != 0)
        {
            role.curState.OnSwitch(RoleStatus.VerticalMove);
        }
    }
}
