/*
 * In-run HUD. Update keeps the panel at the main camera's position, recomputes the score text,
 * fades the coin display and counts down label visibility. FlushBonusTotal, called from outside,
 * reuses or creates bonus labels in the bonusShowSite slots and writes their counts. When the
 * label timer runs out, the labelEvent subscribers are called and the mode-change counter resets.
 * ResetLabel clears every label for a new game.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunningPanelCpnt : Panel
{
    public Button btnPause;
    public Text txtGold;
    public Image imgGold;
    public Text meter;
    public Text bonusTotal;
    public Text perfectMoveNum;//显示进行motion3 与motion4时连接的次数
    public Text modeChangeNum;//显示motion1 与 motion3之间转化的次数

    public GameObject[] bonusShowSite;//显示次数位置

    //颜色变化速率
    public float coinColorLerpSpeed = 0.1f;
    //开始颜色变化的间隔时间
    public float coinColorChangePreTime = 2;
    /// <summary>
    /// Counts down from the last coin change, and fading starts only once it goes below zero.
    /// </summary>
    private float coinColorChangePreTimer;

    //加分标签显示时间
    float labelVisibleTime = 1;
    private float labelTimer;
    bool isLableVisible;
    /// <summary>
    /// Counts mode changes within the current label display; it feeds the "+" amount and is reset
    /// when the label time ends.
    /// </summary>
    int changeModeNum;
    int goldNum;

    Color goldColor;
    public delegate void VoidFunc();
    public event VoidFunc labelEvent;
    protected override void InitMenu()
    {
        base.InitMenu();

        labelTimer = labelVisibleTime;
        btnPause.onClick.AddListener(PauseGame);

        coinColorChangePreTimer = coinColorChangePreTime;
        goldColor = txtGold.color;
        // The coin text and icon start fully transparent and appear only when the coin count
        // changes.
        txtGold.color = Color.clear;
        imgGold.color = Color.clear;
    }

    private void Update()
    {
        // z is forced to 0 while x and y follow the camera.
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        // Uses the same score formula as RevivePanel: combo hits times their multiplier, plus mode
        // changes times theirs, plus meters times theirs.
        meter.text = 
        (
            (
            GameRoot.instance.testData.totalComboHit + GameRoot.instance.comboNum
            ) * GameRoot.instance.testData.comboMultipleNum
            +
            GameRoot.instance.testData.changeModeNum * GameRoot.instance.testData.changeModeMultipleNum
            +
            GameRoot.instance.testData.meters * GameRoot.instance.testData.meterMultipleNum
        ).ToString();
        UpdateGold();
        DetectLabelTimer();
    }
    void UpdateGold()
    {
        // goldNum starts at 0, so a nonzero curCoinNum on the first frame makes the display
        // appear.
        if(goldNum != GameRoot.instance.testData.curCoinNum)
        {
            goldNum = GameRoot.instance.testData.curCoinNum;
            txtGold.color = goldColor;
            imgGold.color = Color.white;
            txtGold.text = goldNum.ToString();
            coinColorChangePreTimer = coinColorChangePreTime;
        }
        else
        {
            coinColorChangePreTimer -= Time.deltaTime;
            if (coinColorChangePreTimer < 0)
            {
                // Lerping by a fixed fraction each frame with 0.1 closes about 10% of the
                // remaining gap per frame, so alpha approaches zero without exactly reaching it;
                // the icon copies the text colour, tint included.
                txtGold.color = Color.Lerp(txtGold.color, new Color(1, 1, 1, 0), coinColorLerpSpeed);
                imgGold.color = txtGold.color;
            }
        }
    }

    /// <summary>
    /// 外部调用，在游戏重新开始游戏时，清空加分标签
    /// </summary>
    public void ResetLabel()
    {
        for (int i = 0; i < bonusShowSite.Length; i++)
        {
            for (int j = 0; j < bonusShowSite[i].transform.childCount; j++)
            {
                // Destroy takes effect at the end of the frame, so childCount does not shrink
                // during the loop and every child is visited.
                Destroy(bonusShowSite[i].transform.GetChild(j).gameObject);
            }
        }
        bonusTotal.text = "0";
    }


    void PauseGame()
    {
        UILogic.PauseGame();
    }

    /// <summary>
    /// 根据标签类型显示标签并改变其数值显示
    /// </summary>
    /// <param name="type"></param>
    public void FlushBonusTotal(LabelType type)
    {
        GameObject go = null;

        labelTimer = labelVisibleTime;
        bool boolFind = false;
        isLableVisible = true;
        //遍历所有显示位置，找是否存在同类型的标签
        for (int i = 0; i < bonusShowSite.Length; i++)
        {
            for (int j = 0; j < bonusShowSite[i].transform.childCount; j++)
            {
                // Break leaves only the inner loop, so the outer loop keeps searching and a live
                // same-type label in a later slot replaces go.
                if (!bonusShowSite[i].transform.GetChild(j).GetComponent<LabelCpnt>().isDying && bonusShowSite[i].transform.GetChild(j).GetComponent<LabelCpnt>().type == type)
                {
                    boolFind = true;
                    go = bonusShowSite[i].transform.GetChild(j).gameObject;
                    break;
                }
            }
        }
        if (!boolFind)  //如果不存在，寻找空闲标签位置，生成对应类型标签
        {
            // A slot is free when it is empty, or when its single label is dying; slots with two
            // children are skipped. If no slot is free, go is still null when the switch below
            // uses it.
            for (int i = 0; i < bonusShowSite.Length; i++)
            {
                if (bonusShowSite[i].transform.childCount < 2)
                {
                    if (bonusShowSite[i].transform.childCount == 0 || bonusShowSite[i].transform.GetChild(0).GetComponent<LabelCpnt>().isDying)
                    {
                        LabelCpnt label = ResLoad.LoadUI("Label", string.Empty).GetComponent<LabelCpnt>();
                        label.type = type;
                        label.transform.SetParent(bonusShowSite[i].transform);
                        go = label.gameObject;
                        break;
                    }
                }
            }
        }
        switch (type)
        {
            case LabelType.PerfectMove:
                go.GetComponent<Text>().text = UIMgr.multiLangDict["IDS_PERFECTMOVE"];
                go.transform.GetChild(0).GetComponent<Text>().text = " x " + GameRoot.instance.comboNum;
                // The scale animation restarts only for a live label, and only from the second
                // combo on.
                if (!go.GetComponent<LabelCpnt>().isDying && GameRoot.instance.comboNum > 1)
                {
                    go.GetComponent<Animator>().Play("BonusScale", 0, 0f);
                }
                break;
            case LabelType.ChangeMode:
                go.GetComponent<Text>().text = UIMgr.multiLangDict["IDS_CHANGEMODE"];
                // changeModeNum is incremented before multiplying, so with a multiplier of 50 the
                // label shows +50, then +100 on the next call within the same display.
                go.transform.GetChild(0).GetComponent<Text>().text = "+" + (++changeModeNum * GameRoot.instance.testData.changeModeMultipleNum).ToString();

                break;
            default:
                break;
        }
    }
    void DetectLabelTimer()
    {
        if(isLableVisible)
        {
            labelTimer -= Time.deltaTime;
            // The reset happens only when labelEvent has a subscriber; with none, the timer keeps
            // falling below zero and isLableVisible stays true.
            if (labelTimer < 0)
            {
                if (labelEvent != null)
                {
                    labelEvent();
                    labelTimer = labelVisibleTime;
                    changeModeNum = 0;
                    isLableVisible = false;
                }
            }
        } 
    }
}
