/*
 * Role state for up and down movement, the vertical twin of RoleHorizontalMove: entry loops "move"
 * at 1.1 times animSpeed and can score a combo, and each update casts two rays along curSpeedY on
 * layer 9, from points left and right of the role. A blocking hit leads to Idle, and curSpeedY
 * zero with curSpeedX non-zero leads to HorizontalMove.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleVerticalMove : RoleState
{
    public RoleVerticalMove(RoleCpnt role, RoleState state)
    {
        this.role = role;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter()
    {
        role.skAnim.timeScale = 1.1f * role.animSpeed;
        role.SetAnim("move", true);
        // RoleHorizontalMove.OnExit leaves lastMoveDirection at right and sets perfectTurnTimer
        // just before this constructor runs, so a direct horizontal-to-vertical switch scores
        // whenever perfectTurnIntervalTime is positive.
        if (role.perfectTurnTimer > 0) {
            if (role.lastMoveDirection == InputDirection.right)
                GameRoot.instance.ComboHit();
        }
    }
    public override void OnExit()
    {
        // Arms the window that RoleHorizontalMove.OnEnter checks.
        role.perfectTurnTimer = GameRoot.instance.testData.perfectTurnIntervalTime;
        role.lastMoveDirection = InputDirection.up;
    }
    public override void OnReturn()
    {

    }
    public override void OnUpdate()
    {
        if (role.isDead) {
            role.curState.OnSwitch(RoleStatus.Dead);
        }
        // The origins are spread left and right by positionDeltaDistanceBetween at height y +
        // positionDelta, so both sides of the role are probed.
        Vector2 originOne = new Vector3(role.transform.position.x - ConstValue.positionDeltaDistanceBetween, role.transform.position.y + ConstValue.positionDelta);
        Vector2 originTwo = new Vector3(role.transform.position.x + ConstValue.positionDeltaDistanceBetween, role.transform.position.y + ConstValue.positionDelta);

        RaycastHit2D hit_Front_One = new RaycastHit2D();
        RaycastHit2D hit_Front_Two = new RaycastHit2D();
        // Upward rays reach rayGreenLength + rayGreenAmend and downward rays reach rayGreenLength
        // - rayGreenAmend; a length of 10 and an amend of 2 give 12 up and 8 down.
        if(role.curSpeedY > 0) {
            hit_Front_One = Physics2D.Raycast(originOne, Vector2.up, ConstValue.rayGreenLength + ConstValue.rayGreenAmend, 1 << 9);
            hit_Front_Two = Physics2D.Raycast(originTwo, Vector2.up, ConstValue.rayGreenLength + ConstValue.rayGreenAmend, 1 << 9);
        }else if(role.curSpeedY < 0) {
            hit_Front_One = Physics2D.Raycast(originOne, Vector2.down, ConstValue.rayGreenLength - ConstValue.rayGreenAmend, 1 << 9);
            hit_Front_Two = Physics2D.Raycast(originTwo, Vector2.down, ConstValue.rayGreenLength - ConstValue.rayGreenAmend, 1 << 9);
        }

        if (hit_Front_One.collider != null) {
            if (hit_Front_One.collider.tag == "Wall" && hit_Front_One.collider.isTrigger) {
                var anim = hit_Front_One.collider.GetComponent<Animator>();
                if(anim != null) {
                    // A trigger wall whose Animator layer 1 is in CubeAnimEmerge does not stop the
                    // role, and the return skips the remaining checks for this frame.
                    if (anim.GetCurrentAnimatorStateInfo(1).IsName("CubeAnimEmerge")) {
                        return;
                    }
                }
            }
        
            role.curState.OnSwitch(RoleStatus.Idle);
        }

        if (hit_Front_Two.collider != null) {
            if (hit_Front_Two.collider.tag == "Wall" && hit_Front_Two.collider.isTrigger) {
                var anim = hit_Front_Two.collider.GetComponent<Animator>();
                if (anim != null) {
                    if (anim.GetCurrentAnimatorStateInfo(1).IsName("CubeAnimEmerge")) {
                        return;
                    }
                }
            }
        
            role.curState.OnSwitch(RoleStatus.Idle);
        }

        if (role.curSpeedY == 0 && role.curSpeedX != 0) {
            role.curState.OnSwitch(RoleStatus.HorizontalMove);
        }
    }
}
