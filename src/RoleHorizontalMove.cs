/*
 * Role state for sideways movement: entry loops the "move" animation and can score a combo, and
 * each update probes ahead with two rays on physics layer 9 in the direction of curSpeedX. A hit
 * sends the role to Idle unless it is a trigger wall that is still emerging, and with curSpeedX
 * zero and curSpeedY non-zero the role goes to VerticalMove.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class RoleHorizontalMove : RoleState
{
    public RoleHorizontalMove(RoleCpnt role, RoleState state)
    {
        this.role = role;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter()
    {
        role.skAnim.timeScale = 1 * role.animSpeed;
        role.SetAnim("move", true);
        // RoleVerticalMove.OnExit sets lastMoveDirection to up and rearms perfectTurnTimer, so a
        // vertical-to-horizontal turn made inside that window calls ComboHit.
        if (role.perfectTurnTimer > 0)
        {
            if (role.lastMoveDirection == InputDirection.up)
                GameRoot.instance.ComboHit();
        }
    }
    public override void OnExit()
    {
        // OnSwitch runs this before it builds the next state, so RoleVerticalMove.OnEnter already
        // sees the refreshed timer and the right direction.
        role.perfectTurnTimer = GameRoot.instance.testData.perfectTurnIntervalTime;
        role.lastMoveDirection = InputDirection.right;
    }
    public override void OnReturn()
    {

    }
    public override void OnUpdate()
    {
        if (role.isDead) {
            role.curState.OnSwitch(RoleStatus.Dead);
        }
        // The origins sit at y + positionDelta, shifted up and down by
        // positionDeltaDistanceBetween, so obstacles at either height are found.
        Vector2 originOne = new Vector3(role.transform.position.x, role.transform.position.y + ConstValue.positionDelta + ConstValue.positionDeltaDistanceBetween);
        Vector2 originTwo = new Vector3(role.transform.position.x, role.transform.position.y + ConstValue.positionDelta - ConstValue.positionDeltaDistanceBetween);

        RaycastHit2D hit_Front_One = new RaycastHit2D();
        RaycastHit2D hit_Front_Two = new RaycastHit2D();
        // When curSpeedX is zero no ray is cast, and both hits keep a null collider.
        if(role.curSpeedX > 0) {
            hit_Front_One = Physics2D.Raycast(originOne, Vector2.right, ConstValue.rayGreenLength - ConstValue.rayGreenAmend, 1 << 9);
            hit_Front_Two = Physics2D.Raycast(originTwo, Vector2.right, ConstValue.rayGreenLength - ConstValue.rayGreenAmend, 1 << 9);
        }else  if (role.curSpeedX < 0) {
            hit_Front_One = Physics2D.Raycast(originOne, Vector2.left, ConstValue.rayGreenLength - ConstValue.rayGreenAmend, 1 << 9);
            hit_Front_Two = Physics2D.Raycast(originTwo, Vector2.left, ConstValue.rayGreenLength - ConstValue.rayGreenAmend, 1 << 9);
        }

        if (hit_Front_One.collider != null) {
            if (hit_Front_One.collider.tag == "Wall" && hit_Front_One.collider.isTrigger) {
                var anim = hit_Front_One.collider.GetComponent<Animator>();
                if(anim != null) {
                    // While layer 1 of the wall's Animator is in CubeAnimEmerge the role keeps
                    // moving, and the return also skips the remaining checks for this frame.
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

        if (role.curSpeedY != 0 && role.curSpeedX == 0) {
            role.curState.OnSwitch(RoleStatus.VerticalMove);
        }
    }
}
