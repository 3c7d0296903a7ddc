/*
 * Drives the game screens as a state machine. Each concrete state's constructor stores the
 * GameRoot and the previous state and then calls OnEnter, so constructing a state is what enters
 * it. OnSwitch runs the current state's OnExit and then replaces root.curState with a newly built
 * state, passing along the outgoing state as its predecessor. Tutorial steps two to six pass the
 * outgoing step's own predecessor instead, so a tutorial chain shares one return point.
 * PauseState.OnReturn goes back to the stored predecessor without constructing it again.
 */
using UnityEngine;

/// <summary>
/// 游戏状态基类
/// </summary>
public abstract class GameState
{
    /// <summary>
    /// 游戏脚本，不需要获取多次
    /// </summary>
    protected GameRoot root;
    /// <summary>
    /// The previous state, set by the constructor. PauseState.OnReturn makes it current again, and
    /// tutorial steps two to six reuse it as their own predecessor.
    /// </summary>
    protected GameState lastState;
    /// <summary>
    /// 状态进入时调用
    /// </summary>
    public abstract void OnEnter();
    /// <summary>
    /// 状态更新时调用
    /// </summary>
    public abstract void OnUpdate();
    /// <summary>
    /// 状态结束时调用
    /// </summary>
    public abstract void OnExit();
    /// <summary>
    /// 状态返回时调用
    /// </summary>
    public abstract void OnReturn();
    /// <summary>
    /// Lets subclasses destroy Unity objects without writing the Object prefix.
    /// </summary>
    protected static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }
    /// <summary>
    /// 状态切换
    /// </summary>
    public virtual void OnSwitch(GameStatus state)
    {
        // OnExit runs before the new state is constructed, and each constructor runs its own
        // OnEnter, so the old state's teardown always comes before the new state's setup. During
        // the new OnEnter, root.curState still points at the outgoing state; it is replaced only
        // after the constructor returns.
        OnExit();
        switch (state)
        {
            case GameStatus.Logo:
                root.curState = new LogoState(root, root.curState);
                break;
            case GameStatus.Menu:
                root.curState = new MenuState(root, root.curState);
                break;
            case GameStatus.Running:
                root.curState = new RunningState(root, root.curState);
                break;
            case GameStatus.Pause:
                root.curState = new PauseState(root, root.curState);
                break;
            case GameStatus.Revive:
                root.curState = new ReviveState(root, root.curState);
                break;
            case GameStatus.Over:
                root.curState = new OverState(root, root.curState);
                break;
            case GameStatus.ToturialOne:
                root.curState = new ToturialOneState(root, root.curState);
                break;
            case GameStatus.ToturialTwo:
                // Skips the outgoing tutorial step and hands on its predecessor. For example,
                // after One, then Two, then Three, the Three state's lastState is whatever state
                // was current before One.
                root.curState = new ToturialTwoState(root, root.curState.lastState);
                break;
            case GameStatus.ToturialThree:
                root.curState = new ToturialThreeState(root, root.curState.lastState);
                break;
            case GameStatus.ToturialFour:
                root.curState = new ToturialFourState(root, root.curState.lastState);
                break;
            case GameStatus.ToturialFive:
                root.curState = new ToturialFiveState(root, root.curState.lastState);
                break;
            case GameStatus.ToturialSix:
                root.curState = new ToturialSixState(root, root.curState.lastState);
                break;
            // Any status without a case leaves curState unchanged, even though OnExit has already
            // run.
            default:
                break;
        }
    }
}
/// <summary>
/// Logo界面状态
/// </summary>
public class LogoState : GameState
{
    /// <summary>
    /// logo面板
    /// </summary>
    GameObject logo;
    /// <summary>
    /// 剩余时间
    /// </summary>
    float remainTime = 3;
    /// <summary>
    /// 构造函数
    /// </summary>
    public LogoState(GameRoot root, GameState state)
    {
        this.root = root;
        this.lastState = state;
        // Because OnEnter runs inside the constructor, the logo is already loaded by the time
        // OnSwitch assigns this state to curState.
        OnEnter();
    }
    /// <summary>
    /// 状态进入时调用
    /// </summary>
    public override void OnEnter()
    {
        if (GameRoot.instance.platform == PlatForm.editor)
        {
            Debug.Log("Logo State");
        }
        // The logo object is kept in a field so that OnExit can destroy it when the state is left.
        logo = ResLoad.LoadLogo("Second");
        // Editor and Windows use a fixed three seconds, and phones read their time from
        // root.testData. Any other platform keeps the field's initial value of 3.
        switch (GameRoot.instance.platform)
        {
            case PlatForm.editor:
                remainTime = 3;
                break;
            case PlatForm.windows:
                remainTime = 3;
                break;
            case PlatForm.iphone:
                remainTime = root.testData.iphoneLogoTime;
                break;
            case PlatForm.android:
                remainTime = root.testData.androidLogoTime;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 状态结束时调用
    /// </summary>
    public override void OnExit()
    {
        Object.Destroy(logo);
    }
    /// <summary>
    /// 状态返回时调用
    /// </summary>
    public override void OnReturn()
    {

    }
    /// <summary>
    /// 状态更新时调用
    /// </summary>
    public override void OnUpdate()
    {
        // Counts down with scaled frame time. The switch to the menu waits for both the timer to
        // pass zero and GameRoot's loading flag to clear, so a slow load keeps the logo on screen
        // longer.
        remainTime -= Time.deltaTime;
        if (remainTime < 0 && !GameRoot.instance.isLoadingBool)
        {
            OnSwitch(GameStatus.Menu);
        }
    }
}
/// <summary>
/// 菜单界面状态
/// </summary>
public class MenuState : GameState
{
    /// <summary>
    /// 颜色切换间隔
    /// </summary>
    float timer = GameRoot.instance.colorIntervalTime;
    /// <summary>
    /// 构造函数
    /// </summary>
    public MenuState(GameRoot root, GameState state)
    {
        this.root = root;
        this.lastState = state;
        OnEnter();
    }
    /// <summary>
    /// 状态进入时调用
    /// </summary>
    public override void OnEnter()
    {
        // Every entry to the menu resets both the current and the last game mode to Green.
        root.gameMode = MapType.Green;
        root.lastGameMode = MapType.Green;
        // Moves the camera back to zero in x and y while keeping the z of Camera.main.
        root.mainCamera.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
        root.mainCamera.StopMove();
        UIMgr.ShowMenuPanel();
        AudioMgr.PlayMenuBGM();
        root.InitColor();
        if (GameRoot.instance.platform == PlatForm.editor)
        {
            Debug.Log("MenuState");
        }
    }
    /// <summary>
    /// 状态结束时调用
    /// </summary>
    public override void OnExit()
    {
        UIMgr.HideMenuPanel();
    }
    /// <summary>
    /// 状态更新时调用
    /// </summary>
    public override void OnUpdate()
    {
        // Every frame the background eases toward curColor, and every colorIntervalTime seconds a
        // new target colour is picked.
        ChangeColor(GameRoot.instance.curColor);
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            timer = GameRoot.instance.colorIntervalTime;
            // Keeps drawing until the pick differs from the current colour, so colorList must hold
            // at least one colour other than curColor or this loop never ends.
            while (true)
            {
                int index = Random.Range(0, GameRoot.instance.colorList.Length);
                if (GameRoot.instance.curColor != GameRoot.instance.colorList[index])
                {
                    GameRoot.instance.curColor = GameRoot.instance.colorList[index];
                    break;
                }
            }
        }
        // On Android the Escape key code is the hardware back button, and pressing it on the menu
        // quits the application.
        if (root.platform == PlatForm.android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }
    /// <summary>
    /// 改变颜色
    /// </summary>
    /// <param name="color">目标颜色</param>
    private void ChangeColor(Color color)
    {
        try
        {
            // Lerp with a fixed factor moves the colour a constant fraction of the remaining gap
            // per frame. For example, a factor of 0.1 closes 10% of the gap each frame, so the
            // fade speed depends on frame rate. Any exception, such as a missing MenuPanel/BG
            // child or SpriteRenderer, is swallowed and that frame's update is skipped.
            Color bgColor = GameRoot.instance.transform.FindChild("MenuPanel/BG").GetComponent<SpriteRenderer>().material.color;
            bgColor = Color.Lerp(bgColor, color, GameRoot.instance.colorTransTime);
            GameRoot.instance.transform.FindChild("MenuPanel/BG").GetComponent<SpriteRenderer>().material.color = bgColor;
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 状态返回时调用
    /// </summary>
    public override void OnReturn()
    {

    }

}
/// <summary>
/// 结束状态
/// </summary>
public class OverState : GameState
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public OverState(GameRoot root, GameState state)
    {
        this.root = root;
        this.lastState = state;
        OnEnter();
    }
    /// <summary>
    /// 状态进入时调用
    /// </summary>
    public override void OnEnter()
    {
        if (GameRoot.instance.platform == PlatForm.editor)
        {
            Debug.Log("Enter Over State");
        }
        // Both role objects and the fog are destroyed when this state is entered, so any later
        // state must not reach them through root.
        Object.Destroy(root.roleMain.gameObject);
        Object.Destroy(root.roleOff.gameObject);
        Object.Destroy(root.fog);
        root.mainCamera.StopMove();
        root.mainCamera.StopReviveMove();
        UIMgr.ShowOverPanel();
        // Data is saved as soon as the game-over screen appears, before the player leaves it.
        DataProcess.SaveData();
        AudioMgr.PlayFailurBGM();
        root.ChangeState(this);
    }
    /// <summary>
    /// 状态结束时调用
    /// </summary>
    public override void OnExit()
    {
        // Maps are cleared and GameRoot data is reset only when the game-over screen is left, not
        // when it is entered.
        UIMgr.HideOverPanel();
        MapMgr.ClearMaps();
        root.ResetData();
    }
    /// <summary>
    /// 状态返回时调用
    /// </summary>
    public override void OnReturn()
    {

    }
    /// <summary>
    /// 状态更新时调用
    /// </summary>
    public override void OnUpdate()
    {
        if (root.platform == PlatForm.android)
        {
        }
    }
}
/// <summary>
/// 暂停游戏状态
/// </summary>
public class PauseState : GameState
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public PauseState(GameRoot root, GameState state)
    {
        this.root = root;
        this.lastState = state;
        OnEnter();
    }
    /// <summary>
    /// 状态进入时调用
    /// </summary>
    public override void OnEnter()
    {
        if (GameRoot.instance.platform == PlatForm.editor)
        {
            Debug.Log("Pause State");
        }
        // A time scale of zero stops every update driven by Time.deltaTime. Both OnExit and
        // OnReturn set it back to 1.
        Time.timeScale = 0;
        UIMgr.ShowPausePanel();
        //暂停游戏时候关闭交换
        root.SetSwapable(false);
        root.ChangeState(this);
    }
    /// <summary>
    /// 状态结束时调用
    /// </summary>
    public override void OnExit()
    {
        Time.timeScale = 1;
        UIMgr.HidePausePanel();
    }
    /// <summary>
    /// 状态返回时调用
    /// </summary>
    public override void OnReturn()
    {
        Time.timeScale = 1;
        UIMgr.HidePausePanel();
        // Only a paused RunningState gets its panel and swap restriction back and is passed to
        // root.ChangeState; any other predecessor just becomes curState again. In both cases the
        // stored object is reused, so its OnEnter does not run a second time.
        if (lastState.GetType() == typeof(RunningState))
        {
            UIMgr.ShowRunningPanel();
            (lastState as RunningState).RestrictSwapInit();
            root.ChangeState(lastState);
        }
        root.curState = lastState;
    }
    /// <summary>
    /// 状态更新时调用
    /// </summary>
    public override void OnUpdate()
    {

    }
}
