/*
 * Loads every UI panel once during Init, a coroutine that waits a frame after each panel, leaves
 * each one inactive and then loads the language table. Each Show method activates its panel and
 * records it in curPanel. The menu panel is only resized; the others are centred on the main
 * camera's x and y at z 0. Hide methods only deactivate and leave curPanel as it was. The setting,
 * shop, leaderboard and instructive panels are also told which panel to go back to. Every Show and
 * Hide call needs Init to have run first, since the panel fields are null until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI管理类
/// </summary>
public class UIMgr
{
    /// <summary>
    /// 当前面板
    /// </summary>
    public static GameObject curPanel;

    /// <summary>
    /// 菜单界面
    /// </summary>
    static GameObject _menuPanel;
    /// <summary>
    /// 结束界面
    /// </summary>
    static GameObject _overPanel;
    /// <summary>
    /// 暂停界面
    /// </summary>
    static GameObject _pausePanel;
    /// <summary>
    /// 游戏进行界面
    /// </summary>
    static GameObject _runningPanel;
    /// <summary>
    /// 设置界面
    /// </summary>
    static GameObject _settingPanel;
    /// <summary>
    /// 商店界面
    /// </summary>
    static GameObject _shopPanel;
    /// <summary>
    /// 复活界面
    /// </summary>
    static GameObject _revivePanel;
    /// <summary>
    /// 排行榜界面
    /// </summary>
    static GameObject _leaderboardPanel;
    /// <summary>
    /// 说明书界面
    /// </summary>
    static GameObject _instructivePanel;

    /// <summary>
    /// Language text table, filled in Init from DataProcess.LoadMultiLang.
    /// </summary>
    public static Dictionary<string, string> multiLangDict = new Dictionary<string, string>();

    public static Dictionary<Text, string> multiLangTextDict = new Dictionary<Text, string>();

    public static List<Text> textList = new List<Text>();

    /// <summary>
    /// 初始化UI
    /// </summary>
    public static IEnumerator Init()
    {
        // Each panel is deactivated right after loading, so none shows until its Show method runs.
        // yield return null spreads the nine loads across successive frames.
        _menuPanel = ResLoad.LoadUI("Panel/MenuPanel", string.Empty);
        _menuPanel.SetActive(false);
        yield return null;
        _overPanel = ResLoad.LoadUI("Panel/OverPanel", string.Empty);
        _overPanel.SetActive(false);
        yield return null;
        _pausePanel = ResLoad.LoadUI("Panel/PausePanel", string.Empty);
        _pausePanel.SetActive(false);
        yield return null;
        _runningPanel = ResLoad.LoadUI("Panel/RunningPanel", string.Empty);
        _runningPanel.SetActive(false);
        yield return null;
        _settingPanel = ResLoad.LoadUI("Panel/SettingPanel", string.Empty);
        _settingPanel.SetActive(false);
        yield return null;
        _shopPanel = ResLoad.LoadUI("Panel/ShopPanel", string.Empty);
        _shopPanel.SetActive(false);
        yield return null;
        _revivePanel = ResLoad.LoadUI("Panel/RevivePanel", string.Empty);
        _revivePanel.SetActive(false);
        yield return null;
        _leaderboardPanel = ResLoad.LoadUI("Panel/LeaderboardPanel", string.Empty);
        _leaderboardPanel.SetActive(false);
        yield return null;
        // The instructive panel is loaded from the ItemPanel resource.
        _instructivePanel = ResLoad.LoadUI("Panel/ItemPanel", string.Empty);
        _instructivePanel.SetActive(false);
        yield return null;
        // A language value of 1000 selects the device's system language. Any other value is cast
        // directly to SystemLanguage and used for both the text table and the UI switch.
        if (GameRoot.instance.testData.language == 1000)
        {
            multiLangDict = DataProcess.LoadMultiLang(Application.systemLanguage);
            UILogic.SwitchLanguage(Application.systemLanguage);
        }
        else
        {
            multiLangDict = DataProcess.LoadMultiLang((SystemLanguage)GameRoot.instance.testData.language);
            UILogic.SwitchLanguage((SystemLanguage)GameRoot.instance.testData.language);
        }
        yield return "done";
    }

    /// <summary>
    /// 显示菜单界面
    /// </summary>
    public static void ShowMenuPanel()
    {
        _menuPanel.SetActive(true);
        // Unlike the other Show methods, this one does not re-centre the menu on the camera; it
        // keeps its current position and only its size delta is set.
        _menuPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(-360, 20);
        curPanel = _menuPanel;
    }
    /// <summary>
    /// 显示游戏结束界面
    /// </summary>
    public static void ShowOverPanel()
    {
        _overPanel.SetActive(true);
        // Placing the panel at the camera's x and y makes it appear wherever the camera has
        // scrolled during play.
        _overPanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        curPanel = _overPanel;
        
    }
    /// <summary>
    /// 显示设置界面
    /// </summary>
    /// <param name="panel">回退面板</param>
    public static void ShowSettingPanel(Panel panel)
    {
        _settingPanel.SetActive(true);
        // The panel is given the one to return to when it is closed.
        _settingPanel.GetComponent<SettingPanel>().lastPanel = panel;
        _settingPanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        curPanel = _settingPanel;
    }
    /// <summary>
    /// 隐藏设置界面
    /// </summary>
    public static void HideSettingPanel()
    {
        // curPanel still points at this panel until another Show call replaces it.
        _settingPanel.SetActive(false);
    }
    /// <summary>
    /// 隐藏菜单界面
    /// </summary>
    public static void HideMenuPanel()
    {
        _menuPanel.SetActive(false);
    }
    /// <summary>
    /// 隐藏结束界面
    /// </summary>
    public static void HideOverPanel()
    {
        _overPanel.SetActive(false);
    }
    /// <summary>
    /// 显示暂停界面
    /// </summary>
    public static void ShowPausePanel()
    {
        _pausePanel.SetActive(true);
        _pausePanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        curPanel = _pausePanel;
    }
    /// <summary>
    /// 隐藏暂停界面
    /// </summary>
    public static void HidePausePanel()
    {
        _pausePanel.SetActive(false);
    }
    /// <summary>
    /// 显示运行界面
    /// </summary>
    public static void ShowRunningPanel()
    {
        _runningPanel.SetActive(true);
        _runningPanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        // Width is GameRoot.sizeDelta.x minus 1152. For example, x = 1920 gives a size delta of
        // (768, 100).
        _runningPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(GameRoot.instance.sizeDelta.x - 1152, 100);
        curPanel = _runningPanel;
    }
    /// <summary>
    /// 隐藏运行界面
    /// </summary>
    public static void HideRunningPanel()
    {
        _runningPanel.SetActive(false);
    }
    /// <summary>
    /// 显示商店界面
    /// </summary>
    public static void ShowShopPanel(Panel panel)
    {
        _shopPanel.SetActive(true);
        _shopPanel.GetComponent<ShopPanel>().lastPanel = panel;
        _shopPanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        curPanel = _shopPanel;
    }
    /// <summary>
    /// 隐藏商店界面
    /// </summary>
    public static void HideShopPanel()
    {
        _shopPanel.SetActive(false);
    }
    /// <summary>
    /// 显示复活界面
    /// </summary>
    public static void ShowRevivePanel()
    {
        _revivePanel.SetActive(true);
        _revivePanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        curPanel = _revivePanel;
    }
    /// <summary>
    /// 隐藏复活界面
    /// </summary>
    public static void HideRevivePanel()
    {
        _revivePanel.SetActive(false);
    }
    /// <summary>
    /// 显示排行榜界面
    /// </summary>
    /// <param name="panel">主要指出回退面板，游戏中回退需要添加特殊处理</param>
    public static void ShowLeaderboardPanel(Panel panel)
    {
        _leaderboardPanel.SetActive(true);
        // The leaderboard is given the panel it goes back to. The parameter note says going back
        // during play needs extra handling beyond this assignment.
        _leaderboardPanel.GetComponent<LeaderboardDataFill>().lastPanel = panel;
        _leaderboardPanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        curPanel = _leaderboardPanel;
    }
    /// <summary>
    /// 隐藏排行榜界面
    /// </summary>
    public static void HideLeaderboardPanel()
    {
        _leaderboardPanel.SetActive(false);
    }
    /// <summary>
    /// 显示说明书界面
    /// </summary>
    /// <param name="panel">主要指出回退面板，游戏中回退需要添加特殊处理</param>
    public static void ShowInstructivePanel(Panel panel)
    {
        _instructivePanel.SetActive(true);
        // The instructive panel stores its back target in the same way as the shop, setting and
        // leaderboard panels.
        _instructivePanel.GetComponent<InstructivePanel>().lastPanel = panel;
        _instructivePanel.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        curPanel = _instructivePanel;
    }
    /// <summary>
    /// 隐藏说明书界面
    /// </summary>
    public static void HideInstructivePanel()
    {
        _instructivePanel.SetActive(false);
    }
}
