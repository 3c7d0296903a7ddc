/*
 * Base for every role state, holding the role it drives and the state it replaced.
 */
using UnityEngine;

public abstract class RoleState
{
    protected RoleCpnt role;
    protected RoleState lastState;

    public abstract void OnEnter();
    public abstract void OnUpdate();
    public abstract void OnExit();
    public abstract void OnReturn();

    /// <summary>
    /// Runs OnExit, then builds the new state with the old one as its lastState, and that
    /// constructor runs OnEnter; any other status, Dead included, only runs OnExit here.
    /// </summary>
    public virtual void OnSwitch(RoleStatus status)
    {
        OnExit();
        switch (status)
        {
            case RoleStatus.Idle:
                role.curState = new RoleIdle(role, role.curState);
                break;
            case RoleStatus.VerticalMove:
                role.curState = new RoleVerticalMove(role, role.curState);
                break;
            case RoleStatus.HorizontalMove:
                role.curState = new RoleHorizontalMove(role, role.curState);
                break;
        }
    }
}
