/*
 * Main gameplay state: entry resets the run, places the camera, loads both roles and the first
 * maps, and starts the green mode. Each update lifts the brief swap lockout and spawns a map as
 * the camera climbs through each 1024-unit band. It also watches for a role falling below the
 * camera, which leads to ReviveState while a revive remains and to game over otherwise. In Release
 * develop mode, a player whose playedNum is 0 is sent into the tutorial.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using JsonFx.Json;

public class RunningState : GameState {
    private bool swapTrigger;
    private float swapTimer;
    /// <summary>
    /// Revives left in the run; OnEnter resets this to 1, so the first fall offers a revive and the
    /// next one ends the game.
    /// </summary>
    private int reviveCount = 1;
    private bool spawnBool = true;

    public RunningState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }

    public override void OnEnter() {
        if (GameRoot.instance.platform == PlatForm.editor) Debug.Log("Running State");
        root.ResetData();
        Camera.main.transform.localPosition = new Vector3(-3.5f, 0, Camera.main.transform.localPosition.z);
        root.lastLivingTime = Time.timeSinceLevelLoad;
        root.gameMode = MapType.Green;
        root.bg.GetComponent<BGCpnt>().ChangeColorInstantly();
        root.fog = ResLoad.LoadBG("fog");
        root.fog.transform.localScale = new Vector3(5200, 5200, 0);
        RestrictSwapInit();
        RoleInit();
        MapInit();
        AudioMgr.PlayGreenBgm();
        UIMgr.ShowRunningPanel();
        root.ChangeMode();
        root.testData.changeModeNum = 0;
        reviveCount = 1;
        root.ChangeState(this);
    }

    public override void OnExit() {
        // Turns the start time that OnEnter stored into seconds survived: entering at 10 s and
        // leaving at 75 s stores 65.
        root.lastLivingTime = Time.timeSinceLevelLoad - root.lastLivingTime;
        UIMgr.HideRunningPanel();
    }

    public override void OnReturn() {

    }

    public override void OnUpdate() {
        RestrictSwap();
        DetectSpawn();
        DetectDeath();

        switch(root.developMode) {
            case (DevelopMode.Release):
                // ToturialSixState.OnReturn increments playedNum, which ends this redirect.
                if (root.testData.playedNum == 0)
                    root.curState.OnSwitch(GameStatus.ToturialOne);
                break;
            case (DevelopMode.Debug):
                break;
            case (DevelopMode.Test):
                break;
            default: break;
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            root.GamePause();
        }
    }

    private void RoleInit() {
        //find target role, get its name, script will auto-find the right one.
        string roleWhiteName = string.Empty, roleBlackName = string.Empty;
        // The loop has no break, so if several roles have active set to 1 the last one wins; a
        // role named A loads the prefabs AWhite and ABlack.
        for (int i = 0; i < root.roleList.Count; i++) {
            if (root.roleList[i].active == 1) {
                roleWhiteName = root.roleList[i].name + "White";
                roleBlackName = root.roleList[i].name + "Black";
            }
        }
        // if the targeting role is sold out, set it to the first one
        if (roleWhiteName == string.Empty) {
            // The name is still empty only when no role is active, so the first list entry is
            // used.
            roleWhiteName = root.roleList[0].name + "White";
            roleBlackName = root.roleList[0].name + "Black";
        }

        root.roleMain = ResLoad.LoadRole(roleWhiteName).GetComponent<RoleCpnt>();
        root.roleMain.transform.localPosition = new Vector3(-505f, -359f, -1f);
        root.roleMain.transform.localScale = new Vector3(102f, 102f, 102f);
        root.roleMain.tag = "Player";
        root.roleOff = ResLoad.LoadRole(roleBlackName).GetComponent<RoleCpnt>();
        root.roleOff.transform.localPosition = new Vector3(505f, -359f, -1f);
        root.roleOff.transform.localScale = new Vector3(102f, 102f, 102f);
        root.roleOff.tag = "Player";
    }

    private void MapInit() {
        //spawn initial map
        MapMgr.SpawnMap(MapType.Initial);
        // Every mode starts with the Initial map; the two maps after it depend on develop mode
        // and, in Release, on whether playedNum is 0.
        switch (root.developMode) {
            case (DevelopMode.Release):
                if (root.testData.playedNum == 0) {
                    MapMgr.SpawnMap(MapType.Default);
                    MapMgr.SpawnMap(MapType.Default);
                }
                else {
                    MapMgr.SpawnMap(MapType.Green);
                    MapMgr.SpawnMap(MapType.Green);
                }
                break;
            case (DevelopMode.Debug):
                MapMgr.SpawnMap(MapType.Green);
                MapMgr.SpawnMap(MapType.Green);
                break;
            case (DevelopMode.Test):
                MapMgr.SpawnMap(MapType.simpleTest);
                MapMgr.SpawnMap(MapType.Green);
                break;
            default: break;
        }
    }

    private void RestrictSwap() {
        // Once swapTimer drops below zero, each frame sets swapTrigger, then at once enables
        // swapping and clears it; from 0.2 s at 60 fps, that happens on about the 13th frame.
        swapTimer -= Time.deltaTime;
        if (swapTimer < 0) {
            swapTrigger = true;
        }
        if (swapTimer < 0 && swapTrigger) {
            root.SetSwapable(true);
            swapTrigger = false;
        }
    }

    /// <summary>
    /// Public so that ReviveState can restart the lockout when it resumes this state.
    /// </summary>
    public void RestrictSwapInit() {
        swapTimer = 0.2f;
        swapTrigger = true;
        root.SetSwapable(false);
    }

    private void DetectSpawn() {
        if (spawnBool) {
            // At y 1600 the remainder 576 spawns a map, at 2100 the remainder 52 rearms spawnBool,
            // and at 2600 the remainder 552 spawns again; a negative y gives a remainder of 0 or
            // less, which only rearms.
            if (root.mainCamera.transform.localPosition.y % 1024 > 512) {
                MapMgr.SpawnMap(GameRoot.instance.gameMode);
                spawnBool = false;
            }
        }

        if (root.mainCamera.transform.localPosition.y % 1024 < 512) {
            spawnBool = true;
        }
    }

    private void DetectDeath() {
        //any character died
        if (root.roleMain.transform.localPosition.y < Camera.main.transform.localPosition.y - 1150 ||
            root.roleOff.transform.localPosition.y < Camera.main.transform.localPosition.y - 1150) {
            // Reached when either role is more than 1150 units below the camera; both roles are
            // then moved to the revive points, reset with KeyNum and hidden together.
            Vector3[] revivePos = MapMgr.GetRevivePos();
            root.roleMain.transform.position = revivePos[0];
            root.roleMain.KeyNum(0, true);
            root.roleMain.gameObject.SetActive(false);
            root.roleOff.transform.position = revivePos[1];
            root.roleOff.KeyNum(0, true);
            root.roleOff.gameObject.SetActive(false);
            root.mainCamera.SetRevivePos(revivePos[0]);
            //report death and reviveState
            if (reviveCount > 0) { //include ad revive
                GameRoot.instance.curState.OnSwitch(GameStatus.Revive);
            }
            else { //revive count past 0, gameover
                GameRoot.instance.curState.OnSwitch(GameStatus.Over);
            }
            reviveCount--;
            string deathMeters = GameRoot.instance.testData.meters.ToString();
            string deathTime = GameRoot.instance.lastLivingTime.ToString();
            Death(deathMeters, deathTime);

            if (!GameRoot.instance.AdSwitch ) {
                return;
            }

            //not purchase ad
            if (!GameRoot.instance.testData.purchaseAD) {
                if (GameRoot.instance.testData.playedNumForAds++ % 5 == 4) { }
            }
        }
    }

    public void Death(string meters, string time) {
    }
}
