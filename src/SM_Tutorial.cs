/*
 * Six chained tutorial stages take a first-time player through an upward swipe and a rightward
 * swipe. Then come stages that wait for roleOff to climb, for roleMain to cross to the right and
 * for a timed finish. Each stage loads its own localized text from multiLangDict, guide graphics
 * and temporary walls, then waits on a timer or on the roles' speeds or positions before calling
 * OnSwitch for the next stage. Control and swapping are switched off between stages and back on
 * when the player must act. The chain ends when ToturialSixState's OnReturn restores the running
 * panel and camera, counts the game as played and saves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using JsonFx.Json;

/// <summary>
/// Fifth stage: shows IDS_TUTORIAL_5 with a click guide and three walls, then waits for roleMain to
/// reach a positive x and, one second after that, moves on to stage six.
/// </summary>
public class ToturialFiveState : GameState {
    private Text toturialTxt;
    private Text toturialTxtTwo;
    private GameObject toturialGraphic;
    private GameObject blockWallOne, blockWallTwo, blockWallThree;
    /// <summary>
    /// Seconds that count down only after roleMain has crossed x 0.
    /// </summary>
    private float timeToWaitDoorOpen = 1;
    public ToturialFiveState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter() {
        // The current time and the device identifier are gathered on each entry and passed to
        // KeyAndDoor.
        string time = DateTime.Now.ToString();
        string uuid = SystemInfo.deviceUniqueIdentifier;
        KeyAndDoor(time, uuid);

        if (GameRoot.instance.platform == PlatForm.editor)
            Debug.Log("Enter Toturial Five State");
        toturialTxt = ResLoad.LoadToturial("IntroTextThree").GetComponent<Text>();
        toturialTxt.text = UIMgr.multiLangDict["IDS_TUTORIAL_5"];

        toturialTxt.alignment = TextAnchor.UpperCenter;
        toturialTxt.transform.localPosition = new Vector3(0, -225f);
        toturialTxt.GetComponent<ToturialThreeText>().SetVanishable(false);

        toturialGraphic = ResLoad.LoadToturial("ToturialGraphicClick");
        toturialGraphic.transform.localPosition = new Vector3(0, -100);

        blockWallOne = ResLoad.LoadToturial("ToturialWall");
        blockWallTwo = ResLoad.LoadToturial("ToturialWall");
        blockWallThree = ResLoad.LoadToturial("ToturialWall");
        blockWallOne.transform.localPosition = new Vector3(-516, 659);
        blockWallTwo.transform.localPosition = new Vector3(506, 659);
        blockWallThree.transform.localPosition = new Vector3(506, 860);
    }

    public void KeyAndDoor(string time, string uuid) {
    }

    public override void OnExit() {
        // The three walls loaded on entry are removed when leaving for stage six.
        Destroy(blockWallOne);
        Destroy(blockWallTwo);
        Destroy(blockWallThree);
    }
    public override void OnReturn() {

    }
    public override void OnUpdate() {
        // Control and swapping are re-enabled every frame, and the crossing branch below switches
        // them off again in the same frame, so those later calls hold once roleMain is right of x
        // 0.
        root.roleMain.SetControlable(true);
        root.roleOff.SetControlable(true);
        root.SetSwapable(true);

        if (root.roleMain.transform.localPosition.x > 0) {
            // A destroyed Unity object compares equal to null, so the graphic and the text are
            // destroyed only on the first crossing frame.
            if (toturialGraphic != null) {
                Destroy(toturialGraphic);
                Destroy(toturialTxt.gameObject);
            }
            root.roleMain.SetControlable(false);
            root.roleOff.SetControlable(false);
            root.SetSwapable(false);
            // With 1 s to wait at 60 fps, the switch happens about 60 frames after the crossing.
            timeToWaitDoorOpen -= Time.deltaTime;
            if (timeToWaitDoorOpen < 0) {
                root.curState.OnSwitch(GameStatus.ToturialSix);
            }
        }
    }
}
/// <summary>
/// Fourth stage: after a 1 s delay it gives back control and waits for roleOff to rise above y 695,
/// then removes the trigger and moves to stage five.
/// </summary>
public class ToturialFourState : GameState {
    private Text toturialTxt;
    private Text toturialTxtTwo;
    private GameObject touchDoorTrigger;

    private float controlableIntervalTime = 1;
    public ToturialFourState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter() {
        if (GameRoot.instance.platform == PlatForm.editor)
            Debug.Log("Enter Toturial Four State");
        toturialTxt = ResLoad.LoadToturial("IntroTextThree").GetComponent<Text>();
        toturialTxt.text = UIMgr.multiLangDict["IDS_TUTORIAL_4"];
        toturialTxt.alignment = TextAnchor.UpperCenter;
        toturialTxt.transform.localPosition = new Vector3(0, -225f);
        // Unlike in stage five, this text is vanishable and is given the timing values 0.7 and
        // 0.3.
        toturialTxt.GetComponent<ToturialThreeText>().SetVanishable(true);
        toturialTxt.GetComponent<ToturialThreeText>().SetTimeVariable(0.7f, 0.3f);

        touchDoorTrigger = ResLoad.LoadToturial("TouchDoorTrigger");
        touchDoorTrigger.transform.localPosition = new Vector3(512, 812);
    }
    public override void OnExit() {

    }
    public override void OnReturn() {

    }
    public override void OnUpdate() {
        controlableIntervalTime -= Time.deltaTime;
        if (controlableIntervalTime < 0) {
            root.roleMain.SetControlable(true);
            root.roleOff.SetControlable(true);

            // The height test runs only once the delay has passed, so a climb made earlier is
            // noticed on the first frame after it.
            if (root.roleOff.transform.localPosition.y > 695) {
                root.roleMain.SetControlable(false);
                root.roleOff.SetControlable(false);
                Destroy(touchDoorTrigger);
                root.curState.OnSwitch(GameStatus.ToturialFive);
            }
        }
    }
}
/// <summary>
/// First stage: freezes the camera, control and swapping, shows IDS_TUTORIAL_1 after 0.7 s and
/// moves to stage two 5 s after entry.
/// </summary>
public class ToturialOneState : GameState {
    private bool ifTxtShown;
    private Text toturialTxt;

    private float preTime = 0.7f;
    private float textVisibleTime = 5f;
    public ToturialOneState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter() {
        if (GameRoot.instance.platform == PlatForm.editor)
            Debug.Log("Enter Toturial One State");
        root.mainCamera.StopMove();
        root.roleMain.SetControlable(false);
        root.roleOff.SetControlable(false);
        root.SetSwapable(false);


        string time = DateTime.Now.ToString();
        string uuid = SystemInfo.deviceUniqueIdentifier;
        FirstLaunch(time, uuid);
    }

    public void FirstLaunch(string time, string uuid) {
    }
    public override void OnExit() {

    }
    public override void OnReturn() {

    }
    public override void OnUpdate() {
        preTime -= Time.deltaTime;
        // ifTxtShown makes the text load only once; both timers run from entry, so the text is up
        // for about 4.3 s before the switch.
        if (preTime < 0f && !ifTxtShown) {
            toturialTxt = ResLoad.LoadToturial("IntroTextThree").GetComponent<Text>();
            toturialTxt.text = UIMgr.multiLangDict["IDS_TUTORIAL_1"];
            toturialTxt.alignment = TextAnchor.UpperCenter;
            toturialTxt.transform.localPosition = new Vector3(0, 200);
            toturialTxt.GetComponent<ToturialThreeText>().SetVanishable(true);
            ifTxtShown = true;
        }

        textVisibleTime -= Time.deltaTime;
        if (textVisibleTime < 0) {
            root.curState.OnSwitch(GameStatus.ToturialTwo);
        }
    }
}
/// <summary>
/// Final stage: shows IDS_TUTORIAL_6 for 3 s, then enables swapping and calls the current state's
/// OnReturn to leave the tutorial.
/// </summary>
public class ToturialSixState : GameState {
    private Text toturialTxt;
    private float firstTextStayTime = 3;
    public ToturialSixState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter() {
        string time = DateTime.Now.ToString();
        string uuid = SystemInfo.deviceUniqueIdentifier;
        SwitchCharacter(time, uuid);

        if (GameRoot.instance.platform == PlatForm.editor)
            Debug.Log("Enter Toturial Six State");
        toturialTxt = ResLoad.LoadToturial("IntroTextThree").GetComponent<Text>();
        toturialTxt.text = UIMgr.multiLangDict["IDS_TUTORIAL_6"];
        toturialTxt.alignment = TextAnchor.UpperCenter;
        toturialTxt.transform.localPosition = new Vector3(0, -125f);
        toturialTxt.GetComponent<ToturialThreeText>().SetVanishable(false);
    }
    public void SwitchCharacter(string time, string uuid) {
    }

    public override void OnExit() {

    }
    public override void OnReturn() {
        // Gives back control, the running panel and camera movement, then increments playedNum and
        // saves it; RunningState only redirects into the tutorial while playedNum is 0, so the
        // redirect stops after this.
        Debug.Log(lastState);
        root.roleMain.SetControlable(true);
        root.roleOff.SetControlable(true);
        UIMgr.ShowRunningPanel();
        root.mainCamera.StartMove();
        root.testData.playedNum++;
        DataProcess.SaveLearningData();
        // curState becomes the state that was passed in when this stage was created, without going
        // through OnSwitch.
        root.curState = lastState;
    }
    public override void OnUpdate() {
        firstTextStayTime -= Time.deltaTime;
        if (firstTextStayTime < 0) {
            Destroy(toturialTxt.gameObject);
            root.SetSwapable(true);
            root.curState.OnReturn();
        }
    }
}
/// <summary>
/// Third stage: two walls at y 251 and a horizontal guide; once roleMain moves right it locks
/// control, when roleMain stops it moves to stage four, and the walls are destroyed on exit.
/// </summary>
public class ToturialThreeState : GameState {
    private GameObject blockWallOne, blockWallTwo;
    private GameObject toturialGraphic;
    private Text toturialTxt;
    private bool isRoleMoving;

    public ToturialThreeState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }
    public override void OnEnter() {
        if (GameRoot.instance.platform == PlatForm.editor)
            Debug.Log("Enter Toturial Three State");
        blockWallOne = ResLoad.LoadToturial("ToturialWall");
        blockWallTwo = ResLoad.LoadToturial("ToturialWall");
        blockWallOne.transform.localPosition = new Vector3(-516, 251);
        blockWallTwo.transform.localPosition = new Vector3(506, 251);

        toturialTxt = ResLoad.LoadToturial("IntroTextThree").GetComponent<Text>();
        toturialTxt.text = UIMgr.multiLangDict["IDS_TUTORIAL_3"];
        toturialTxt.transform.localPosition = new Vector3(0, -225f);

        toturialGraphic = ResLoad.LoadToturial("ToturialGraphicHorizontal");

        root.roleMain.SetControlable(true);
        root.roleOff.SetControlable(true);
    }
    public override void OnExit() {
        string time = DateTime.Now.ToString();
        string uuid = SystemInfo.deviceUniqueIdentifier;
        SwipeRight(time, uuid);
        Destroy(blockWallOne);
        Destroy(blockWallTwo);
    }

    public void SwipeRight(string time, string uuid) {
    }

    public override void OnReturn() {

    }
    public override void OnUpdate() {
        // Only a positive curSpeedX counts, so a move to the left does not advance the stage.
        if (root.roleMain.curSpeedX > 0) {
            if (toturialGraphic != null) {
                Destroy(toturialGraphic);
                Destroy(toturialTxt.gameObject);
            }
            root.roleMain.SetControlable(false);
            root.roleOff.SetControlable(false);
            isRoleMoving = true;
        }

        // isRoleMoving stops the frames at rest before any move from advancing the stage, so the
        // switch waits for the move to end.
        if (isRoleMoving && root.roleMain.curSpeedX == 0) {
            root.curState.OnSwitch(GameStatus.ToturialFour);
        }
    }
}
/// <summary>
/// Second stage: walls at y -398 and a vertical guide; an upward move locks control, and the end of
/// that move advances to stage three.
/// </summary>
public class ToturialTwoState : GameState {
    private GameObject blockWallOne, blockWallTwo;
    private GameObject toturialGraphic;
    private Text toturialTxt;

    private bool isRoleMoving;

    public ToturialTwoState(GameRoot root, GameState state) {
        this.root = root;
        lastState = state;
        OnEnter();
    }

    public override void OnEnter() {
        string time = DateTime.Now.ToString();
        string uuid = SystemInfo.deviceUniqueIdentifier;
        PrepareToMove(time, uuid);

        if (GameRoot.instance.platform == PlatForm.editor)
            Debug.Log("Enter Toturial Two State");
        blockWallOne = ResLoad.LoadToturial("ToturialWall");
        blockWallTwo = ResLoad.LoadToturial("ToturialWall");

        toturialGraphic = ResLoad.LoadToturial("ToturialGraphicVertical");
        toturialTxt = ResLoad.LoadToturial("IntroTextThree").GetComponent<Text>();
        toturialTxt.text = UIMgr.multiLangDict["IDS_TUTORIAL_2"];
        toturialTxt.transform.localPosition = new Vector3(0, 500f);

        blockWallOne.transform.localPosition = new Vector3(-516, -398);
        blockWallTwo.transform.localPosition = new Vector3(506, -398);

        GameRoot.instance.roleMain.SetControlable(true);
        GameRoot.instance.roleOff.SetControlable(true);
    }
    public override void OnExit() {
        // The walls are moved down to y -1064 rather than destroyed, so they stay in the scene
        // after this stage.
        blockWallOne.transform.localPosition = new Vector3(-516, -1064);
        blockWallTwo.transform.localPosition = new Vector3(506, -1064);

        string time = DateTime.Now.ToString();
        string uuid = SystemInfo.deviceUniqueIdentifier;
        SwipeUp(time, uuid);
    }

    public void PrepareToMove(string time, string uuid) {
    }

    public void SwipeUp(string time, string uuid) {
    }

    public override void OnReturn() {

    }
    public override void OnUpdate() {
        // Same pattern as stage three on the vertical axis: a positive curSpeedY starts the move,
        // and a return to zero with isRoleMoving set ends it.
        if (root.roleMain.curSpeedY > 0) {
            if (toturialGraphic != null) {
                Destroy(toturialGraphic);
                Destroy(toturialTxt.gameObject);
            }
            root.roleMain.SetControlable(false);
            root.roleOff.SetControlable(false);
            isRoleMoving = true;
        }

        if (isRoleMoving && root.roleMain.curSpeedY == 0) {
            root.curState.OnSwitch(GameStatus.ToturialThree);
        }
    }
}
