/*
 * A single scene-wide MonoBehaviour holds the shared game state and drives the per-frame loop.
 * Start detects the platform, reads the canvas size, primes the timers, starts the LoadInit
 * coroutine and enters a LogoState. Update then forwards to the current GameState before running
 * touch input, swap cooldown, combo timing and color easing, in that order. Other code reaches it
 * through instance and subscribes to its events for mode changes, instant map recoloring, state
 * changes and wall scale resets. Role swapping, combo counting and scoring all read and write the
 * shared testData object, and ResetData clears its per-run counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region EVENT
/// <summary>
/// Build flavor stored in GameRoot.developMode.
/// </summary>
public enum DevelopMode
{
    Debug,
    Release,
    Test,
}
#endregion

public class GameRoot : MonoBehaviour
{

    //单例
    static GameRoot _instance;
    /// <summary>
    /// If read before Awake has run, the getter looks up a GameObject named "Canvas", so that
    /// object must carry this component.
    /// </summary>
    public static GameRoot instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Canvas").GetComponent<GameRoot>();
            }
            return _instance;
        }
    
    }
    void Awake()
    {
        // Assigning here means later reads of instance skip the scene lookup.
        _instance = this;
    }
    
    #region DATA
    public string version = "1.1.0";
    public DevelopMode developMode = DevelopMode.Debug;
    public bool AdSwitch = false;

    [HideInInspector]
    public PlatForm platform;
    //当前游戏模式
    public MapType gameMode = MapType.Green;
    /// <summary>
    /// Copied from gameMode at the end of each ChangeMode call, so right after that call both
    /// fields hold the same value.
    /// </summary>
    public MapType lastGameMode = MapType.Green;
    //墙的输入方向
    public InputDirection inputDirection = InputDirection.center;
    //角色
    [HideInInspector]
    public RoleCpnt roleMain;
    [HideInInspector]
    public RoleCpnt roleOff;
    //地图容器
    public List<GameObject> cubeContainerList = new List<GameObject>();
    //雾
    [HideInInspector]
    public GameObject fog;
    [HideInInspector]
    public BGCpnt bg;

    //Size
    public Vector2 sizeDelta;

    /*************Color**************/
    [HideInInspector]
    public Color wallColor = Color.white;//当前墙颜色
    [HideInInspector]
    public Color bgColor = Color.white;//背景墙色y
    /// <summary>
    /// colorChangeSpeed is the Lerp fraction ColorTrans applies once per frame, without
    /// Time.deltaTime, so each frame closes 10% of the remaining gap; after 10 frames about 0.9^10
    /// ≈ 35% of the original difference is left.
    /// </summary>
    [HideInInspector]
    public float colorChangeSpeed = 0.1f;//颜色过渡速度

    public Color curColor = Color.white;
    public float colorIntervalTime = 2.2f;//局内转色时间间隔
    public float colorTransTime = 0.1f;//局内转色变化所需时间
    [HideInInspector]
    public Color[] colorList = {
        new Color(0.9803f,0.2745f,0.9019f),//粉
        new Color(0.9803f,0.0784f,0.0784f),//红
        new Color(0.5176f,1f,0.4274f),//绿
        new Color(0.9647f,0.3764f,0.0784f),//橙
        new Color(0f ,0.4471f,0.8392f)//蓝
    };
    /*************Color**************/

    //状态机
    public GameState curState;
    //游戏数据
    public GameDataBase testData = new GameDataBase();
   

    //Camera
    public CameraCpnt mainCamera;

    /// <summary>
    /// RoleInit writes entry 0 after LoadRoleCsv when playedNum is 0, so the list must already hold
    /// at least one element by then.
    /// </summary>
    public List<RoleData> roleList = new List<RoleData>();


    #endregion

    #region UNITY
    // Use this for initialization
    void Start()
    {
        // The cap matters because ColorTrans eases per frame rather than per second.
        Application.targetFrameRate = 60;
        // Any other runtime leaves platform as it was, so neither touch input nor the editor
        // shortcuts run there.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
                this.platform = PlatForm.editor;
                break;
            case RuntimePlatform.WindowsEditor:
                this.platform = PlatForm.editor;
                break;
            case RuntimePlatform.IPhonePlayer:
                this.platform = PlatForm.iphone;
                break;
            case RuntimePlatform.Android:
                this.platform = PlatForm.android;
                break;
            default:
                break;
        }
        //获取分辨率
        sizeDelta = this.GetComponent<RectTransform>().sizeDelta;
        gameMode = MapType.Green;
        mainCamera = Camera.main.GetComponent<CameraCpnt>();

		// Both timers start full, so no combo lapse or swap re-enable happens on the first frames.
		comboTimer = this.testData.comboIntervalTime;

        swapTimer = swapIntervalTime;
        ads = this.GetComponent<UnityAds>();
        // LoadInit runs across later frames, so the LogoState below is created while loading is
        // still under way; isLoadingBool stays true until UI and map init have both finished.
        StartCoroutine(LoadInit());
        curState = new LogoState(this, null);
    }
    public UnityAds ads;

    //Update
    void Update()
    {
        // Start runs before the first Update, so curState is already set here.
        curState.OnUpdate();
        InputDetect();
        SwapCooldown();
        DetectCombo();
        ColorTrans();

		//test only
		if(platform == PlatForm.editor)
		{
			// Editor-only shortcuts: T triggers a mode change and O a role swap.
			if(Input.GetKeyDown(KeyCode.T))
            {
				ChangeMode();
            }
			if(Input.GetKeyDown(KeyCode.O))
            {
				SwapRole();
            }
		}
			
    }
    #endregion

    #region COLOR
    /// <summary>
    /// Each frame moves the wall and background colors toward the pair for the current gameMode;
    /// Initial and unlisted modes leave them where they are.
    /// </summary>
    void ColorTrans()
    {
        switch (gameMode)
        {
            case MapType.Red:
                wallColor = Color.Lerp(wallColor, ColorMgr.cubeColorDict[CubeColor.Red], colorChangeSpeed);
                bgColor = Color.Lerp(bgColor, ColorMgr.bgColorDict[BGColor.Red], colorChangeSpeed);
                break;
            case MapType.Green:
                wallColor = Color.Lerp(wallColor, ColorMgr.cubeColorDict[CubeColor.Green], colorChangeSpeed);
                bgColor = Color.Lerp(bgColor, ColorMgr.bgColorDict[BGColor.Green], colorChangeSpeed);
                break;
            case MapType.Yellow:
                wallColor = Color.Lerp(wallColor, ColorMgr.cubeColorDict[CubeColor.Yellow], colorChangeSpeed);
                bgColor = Color.Lerp(bgColor, ColorMgr.bgColorDict[BGColor.Yellow], colorChangeSpeed);
                break;
            case MapType.Blue:
                wallColor = Color.Lerp(wallColor, ColorMgr.cubeColorDict[CubeColor.Blue], colorChangeSpeed);
                bgColor = Color.Lerp(bgColor, ColorMgr.bgColorDict[BGColor.Blue], colorChangeSpeed);
                break;
            case MapType.Purple:
                wallColor = Color.Lerp(wallColor, ColorMgr.cubeColorDict[CubeColor.Purple], colorChangeSpeed);
                bgColor = Color.Lerp(bgColor, ColorMgr.bgColorDict[BGColor.Purple], colorChangeSpeed);
                break;
            case MapType.Default:
                wallColor = Color.Lerp(wallColor, ColorMgr.cubeColorDict[CubeColor.Default], colorChangeSpeed);
                bgColor = Color.Lerp(bgColor, ColorMgr.bgColorDict[BGColor.Default], colorChangeSpeed);
                break;
            case MapType.Initial:
                break;
            default:
                break;
        }
    }    
    #endregion

    /// <summary>
    /// 状态机-状态变换
    /// </summary>
    public void ChangeState(GameState state)
    {
        // Only raises ChangeStateEvt with the state as its single parameter; curState is not
        // assigned here, and with no subscribers nothing happens.
        if (ChangeStateEvt != null)
        {
            ChangeStateEvt(state);
        }
    }
  
    #region INIT
	
	void RoleInit()
	{
		// RoleInit runs before DataProcess.LoadData in LoadInit, so playedNum is read as it stands
		// before that load.
		DataProcess.LoadRoleCsv();
		if(testData.playedNum == 0)
		{
			roleList[0].enabled = 1;
            roleList[0].active = 1;
		}
	}

    IEnumerator LoadInit()
    {
        //bg
        bg = ResLoad.LoadBG("bg").GetComponent<BGCpnt>();
        // Parenting to the main camera makes the background move with it.
        bg.transform.SetParent(Camera.main.transform);
		//role init
		RoleInit();
		//data load
		DataProcess.LoadData();
		//AudioMgr
		AudioMgr.Init();
        //UIManager init
        yield return UIMgr.Init();

        //map init
        yield return MapMgr.Init();
        // Cleared only after both yielded inits complete.
        isLoadingBool = false;
    }
    [HideInInspector]
	public bool isLoadingBool = true;//加载页面是否显示
    #endregion


    #region INPUT
    void InputDetect()
    {
        if (platform == PlatForm.android || platform == PlatForm.iphone)
        {
            // Threshold in pixels of per-frame finger movement: 4 on Android and 10 on iPhone.
            float threshold = platform == PlatForm.android ? 4f : 10f;
            //获得触摸位置
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    beginTouchPos = Input.GetTouch(0).position;
                }
                Vector2 touchDelta = Input.touches[0].deltaPosition;

                // The dominant axis decides the swipe. On iPhone a delta of (12, 3) gives right,
                // while (5, 3) exceeds no threshold and falls to the tap check. Equal |x| and |y|
                // also fall through, and a small move leaves inputDirection at its previous value.
                if (Mathf.Abs(touchDelta.x) > Mathf.Abs(touchDelta.y)
                    && Mathf.Abs(touchDelta.x) > threshold)
                    inputDirection = touchDelta.x > 0 ? InputDirection.right : InputDirection.left;
                else if (Mathf.Abs(touchDelta.x) < Mathf.Abs(touchDelta.y)
                    && Mathf.Abs(touchDelta.y) > threshold)
                    inputDirection = touchDelta.y > 0 ? InputDirection.up : InputDirection.down;
                else if (Vector2.Distance(Input.GetTouch(0).position, beginTouchPos) < threshold)
                {
                    // A tap is a touch that ends within threshold pixels of where it began; only
                    // then are roles swapped.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                        SwapRole();
                }
            }
            else
            {
                // With no finger down, direction resets to center.
                inputDirection = InputDirection.center;
            }
        }
    }

    //触摸起始位置
    Vector2 beginTouchPos;

    #endregion

    #region SWAP
    //swap setting
    float swapIntervalTime = 0.5f;
    //交换是否冷却
    bool canSwap = true;
    public void SwapRole()
    {
        // Each guard returns silently. Roles must exist, swapping must be allowed, neither role
        // may be in a laser, and below neither may be in a vortex or uncontrollable.
        if (roleMain == null || roleOff == null)
        {
            return;
        }
        if (!isSwapable)
        {
            return;
        }
        if (roleMain.IfInLaser() || roleOff.IfInLaser())
        {
            return;
        }
        if (canSwap && !roleMain.isInVortex && !roleOff.isInVortex && roleMain.isControlable && roleOff.isControlable)
        {
            // Positions are exchanged through a temporary, and then each role's own Swap runs.
            Vector3 temp = roleMain.transform.position;
            roleMain.transform.position = roleOff.transform.position;
            roleOff.transform.position = temp;

            roleMain.Swap();
            roleOff.Swap();

            // SwapCooldown restores canSwap.
            canSwap = false;
            AudioMgr.PlaySwapSFX();
        }
    }
    //是否允许交换角色
    bool isSwapable = true;
    /// <summary>
    /// Lets other code block or allow swaps independently of the cooldown.
    /// </summary>
    public void SetSwapable(bool swapable)
    {
        isSwapable = swapable;
    }
    /// <summary>
    /// 角色换位冷却
    /// </summary>
    void SwapCooldown()
    {
        // The timer cycles every 0.5 s regardless of when a swap happened, so the wait after a
        // swap ranges from 0 to 0.5 s. A swap 0.4 s into a cycle is re-enabled 0.1 s later.
        swapTimer -= Time.deltaTime;
        if (swapTimer < 0)
        {
            canSwap = true;
            swapTimer = swapIntervalTime;
        }
    }
    float swapTimer;

    #endregion

    #region GAME_FLOW
    //游戏菜单
    public void GameMenu()
    {
        // The three methods below only forward a status to the current state's OnSwitch.
        curState.OnSwitch(GameStatus.Menu);
    }
    //游戏运行 -> 由暂停状态进行切换
    public void GameRun()
    {
        curState.OnSwitch(GameStatus.Running);
    }
    //游戏暂停
    public void GamePause()
    {
        curState.OnSwitch(GameStatus.Pause);
    }
    public void GameRestart()
    {
        // Both roles and the fog are destroyed before a fresh RunningState is built with the
        // current state passed in; OnSwitch is not called.
        Destroy(roleMain.gameObject);
        Destroy(roleOff.gameObject);
        Destroy(fog);

        curState = new RunningState(this, curState);
    }
    //游戏结束
    public void GameOver()
    {
        // Unlike restart, the over status goes through the current state's OnSwitch.
        Destroy(roleMain.gameObject);
        Destroy(roleOff.gameObject);
        Destroy(fog);
        
        curState.OnSwitch(GameStatus.Over);
    }
    //切换模式
    public void ChangeMode()
    {
        //分发模式切换通知
        if (ChangeModeEvt != null)
        {
            // Listeners run first, and ChangeMode never assigns gameMode itself, so the switch
            // below reads gameMode as the listeners left it.
            ChangeModeEvt();
        }

        switch (gameMode)
        {
            case MapType.Red:
                AudioMgr.PlayRedBgm();
                // fog must be set by now. Green uses fog80, and the other colored modes use fog60.
                fog.GetComponent<SpriteRenderer>().sprite = fog60;
                break;
            case MapType.Green:
                AudioMgr.PlayGreenBgm();
                fog.GetComponent<SpriteRenderer>().sprite = fog80;
                break;
            case MapType.Yellow:
                AudioMgr.PlayYellowBgm();
                fog.GetComponent<SpriteRenderer>().sprite = fog60;
                break;
            case MapType.Blue:
                AudioMgr.PlayBlueBgm();
                fog.GetComponent<SpriteRenderer>().sprite = fog60;
                break;
            case MapType.Purple:
                AudioMgr.PlayPurpleBgm();
                fog.GetComponent<SpriteRenderer>().sprite = fog60;
                break;
            case MapType.Default:
                break;
            case MapType.Initial:
                break;
            default:
                break;
        }
        lastGameMode = gameMode;

        // Counts calls, which AccountScore multiplies into the total.
        testData.changeModeNum++;
    }
    #region EVENT

    //模式切换事件
    public delegate void ChangeModeFunc();
    public event ChangeModeFunc ChangeModeEvt;
	/// <summary>
	/// Raised through InitColor.
	/// </summary>
	public event ChangeModeFunc MapChangeColorInstantly;

    //状态机
    public delegate object ParamFunc(params object[] param);
    /// <summary>
    /// Subscribers receive the state as the first element of the params array.
    /// </summary>
    public event ParamFunc ChangeStateEvt;
    public event ChangeModeFunc ResetWallScaleEvt;
    #endregion

    public void InitColor()
    {
        if (MapChangeColorInstantly != null)
            MapChangeColorInstantly();
    }
    public void InvokeResetWallScale()
    {
        // Invoke finds the method by name string after one second, so renaming ResetWallScale
        // would silently stop the event.
        Invoke("ResetWallScale", 1f);
    }
    public void ResetWallScale()
    {
        if (ResetWallScaleEvt != null)
            ResetWallScaleEvt();

    }

    [HideInInspector]
    public float lastLivingTime;//上次站立的时间
    #endregion


    #region GAME_RESULT
    /// <summary>
    /// Sums three products. With meters 120 × 2, totalComboHit 5 × 10 and changeModeNum 3 × 20, the
    /// total is 240 + 50 + 60 = 350. A total above topScore becomes the new topScore and is posted
    /// to the "123" leaderboard.
    /// </summary>
    public int AccountScore()
    {
        int totalScore = 0;
        totalScore += testData.meters * testData.meterMultipleNum;
        totalScore += testData.totalComboHit * testData.comboMultipleNum;
        totalScore += testData.changeModeNum * testData.changeModeMultipleNum;
        testData.totalScore = totalScore;
        Debug.Log(instance.testData.totalScore + "上传排行榜最高分" + instance.testData.topScore);
        if (instance.testData.totalScore > instance.testData.topScore)
        {
            instance.testData.topScore = instance.testData.totalScore;
            SDKInsertMethod.Instance.PutLBoard("123", testData.topScore);
        }

        return totalScore;
    }
    public void ResetData()
    {
        // topScore and comboTimer are left as they are.
        isComboing = false;
        comboNum = 0;
        testData.totalComboHit = 0;
        testData.meters = 0;
        testData.curCoinNum = 0;
        testData.totalScore = 0;
        testData.changeModeNum = 0;
    }

    void DetectCombo()
    {
        // ComboHit refills the timer. Once it lapses, the streak is added to totalComboHit only
        // once, because isComboing is cleared, and comboNum is zeroed every frame while the timer
        // stays negative. With a 1 s interval, three hits 0.5 s apart add 3 one second after the
        // last hit.
        comboTimer -= Time.deltaTime;
        if (comboTimer < 0)
        {
            if (isComboing)
            {
                isComboing = false;
                ComboFinish();
            }
            comboNum = 0;
        }

    }

    void ComboFinish()
    {
        testData.totalComboHit += this.comboNum;
    }
    //combo命中
    public void ComboHit()
    {
        // Hits are ignored while playedNum is 0.
        if (testData.playedNum == 0)
        {
            return;
        }
        isComboing = true;
        comboTimer = this.testData.comboIntervalTime;
        comboNum++;
        // The bonus label and sound only play when the current UI panel has a RunningPanelCpnt.
        if (UIMgr.curPanel.GetComponent<RunningPanelCpnt>())
        {
            UIMgr.curPanel.GetComponent<RunningPanelCpnt>().FlushBonusTotal(LabelType.PerfectMove);
            AudioMgr.PlayPowerPerfMoveSFX();
        }

    }

    [HideInInspector]
    public int comboNum;
	private float comboTimer;
	bool isComboing = false;
    #endregion
    #region FOG
    /// <summary>
    /// Inspector-assigned sprites that ChangeMode puts on the fog's SpriteRenderer.
    /// </summary>
    public Sprite fog80;
    public Sprite fog60;
    #endregion
}
