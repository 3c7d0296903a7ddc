/*
 * Terminal role state: entry plays the non-looping "dead" animation on track 0 at the role's
 * animation speed and sets isDead, while update, exit and return do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleDead : RoleState
{
    public RoleDead(RoleCpnt role, RoleState state)
    {
        this.role = role;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter()
    {
        if (GameRoot.instance.platform == PlatForm.editor)
            Debug.Log("RoleDead");
        role.skAnim.state.SetAnimation(0, "dead", false);
        role.skAnim.timeScale = 1 * role.animSpeed;
        role.isDead = true;
    }
    public override void OnExit()
    {

    }
    public override void OnReturn()
    {

    }
    public override void OnUpdate()
    {

    }
}
