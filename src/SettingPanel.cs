/*
 * Runs the settings screen: it wires the sound, back, language and rating buttons to UILogic calls
 * and keeps a row of language labels with one shown at a time. On init it shows the label whose
 * language matches the saved language index. Each language press hides the shown label, shows the
 * next one (wrapping at the end) and passes that label's language to UILogic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/// <summary>
/// 设置按钮
/// </summary>
public class SettingPanel : Panel
{
    public Button btnSound; //声音开关控制
    public Image imgSoundOn; //打开声音图片
    public Image imgSoundOff; //关闭声音图片
    public Image imgSoundShowOn; //显示打开声音图片
    public Image imgSoundShowOff; //显示关闭声音图片
    public Button btnBack; //返回按钮
    public Button btnLanguage; //语言切换按钮
    public Button btnRate; //评分按钮
    public Button btnFacebook; //facebook登录
    [HideInInspector]
    public Panel lastPanel;
    [SerializeField]
    GameObject languageList;

    protected override void InitMenu()
    {
        base.InitMenu();

        //声音开关添加监听方法
        btnSound.onClick.AddListener(SoundSwitch);
        //返回界面添加监听方法
        btnBack.onClick.AddListener(Back);
        //语言切换添加监听方法
        btnLanguage.onClick.AddListener(SwitchLanguage);
        //评分界面添加监听方法
        btnRate.onClick.AddListener(Rate);
        //facebook登录添加监听方法
        btnRate.onClick.AddListener(LoginFacebook);

		// The saved language is compared as an int with each label's enum, so matching depends on
		// the enum's numeric values. If no label matches, all are hidden and SwitchLanguage then
		// finds nothing to advance.
		for (int i = 0; i < languageList.transform.childCount; i++)
        {
            if (GameRoot.instance.testData.language ==(int)languageList.transform.GetChild(i).GetComponent<LanguageUi>().language)
            {
                languageList.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                languageList.transform.GetChild(i).gameObject.SetActive(false);
            } 
        }
    }

    /// <summary>
    /// facebook登录
    /// </summary>
    void LoginFacebook()
    {
    }

    /// <summary>
    /// 评分界面生成
    /// </summary>
    void Rate()
    {
        UILogic.OpenRate();
    }


    /// <summary>
    /// 返回
    /// </summary>
    void Back()
    {
        lastPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }



    /// <summary>
    /// 声音开关
    /// </summary>
    void SoundSwitch()
    {
        // Passes whether the off image is showing. A result of 0 shows both off images, 1 shows
        // both on images, and any other value leaves the icons as they are.
        var result = UILogic.SoundSwitch(imgSoundOff.gameObject.activeSelf);
        switch (result)
        {
            case 0:
                imgSoundOn.gameObject.SetActive(false);
                imgSoundShowOn.gameObject.SetActive(false);
                imgSoundOff.gameObject.SetActive(true);
                imgSoundShowOff.gameObject.SetActive(true);
                break;
            case 1:
                imgSoundOn.gameObject.SetActive(true);
                imgSoundShowOn.gameObject.SetActive(true);
                imgSoundOff.gameObject.SetActive(false);
                imgSoundShowOff.gameObject.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// 语言种类切换
    /// </summary>
    void SwitchLanguage()
    {
        // Example: with four labels and the last one shown, index 3 is hidden and index 0 is
        // shown. The break stops after the first shown label.
        int currNumber = 0;
        for (int i = 0; i < languageList.transform.childCount; i++)
        {
            if (languageList.transform.GetChild(i).gameObject.activeSelf)
            {
                languageList.transform.GetChild(i).gameObject.SetActive(false);
                if (i == (languageList.transform.childCount - 1))
                {
                    currNumber = 0;
                }
                else
                {
                    currNumber = i + 1;
                }
                languageList.transform.GetChild(currNumber).gameObject.SetActive(true);
                UILogic.SwitchLanguage(languageList.transform.GetChild(currNumber).GetComponent<LanguageUi>().language);
                break;
            }
          
        }
    }
}
