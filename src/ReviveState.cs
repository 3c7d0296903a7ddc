/*
 * Pauses play for a revive prompt: entry stops the camera, shows the revive panel, locks swapping
 * and registers this state. OnReturn resumes the camera and, if the previous state is a
 * RunningState, restores its panel and restarts its 0.2 s swap lockout before making it current
 * again.
 */
using UnityEngine;

class ReviveState : GameState {
    public ReviveState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }

    public override void OnEnter() {
        if (GameRoot.instance.platform == PlatForm.editor) Debug.Log("Revive State");
        root.mainCamera.StopMove();
        UIMgr.ShowRevivePanel();
        root.SetSwapable(false);
        root.ChangeState(this);
    }

    public override void OnExit() {
        Time.timeScale = 1;
        UIMgr.HideRevivePanel();
    }

    public override void OnReturn() {
        root.mainCamera.StartMove();
        UIMgr.HideRevivePanel();
        if (lastState.GetType() == typeof(RunningState)) {
            UIMgr.ShowRunningPanel();
            //data changes
            (lastState as RunningState).RestrictSwapInit();
            root.ChangeState(lastState);
        }
        root.curState = lastState;
    }

    public override void OnUpdate() {
    }
}
