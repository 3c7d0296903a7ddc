/*
 * Main menu panel: once Panel.Start runs InitMenu, each assigned button is wired to a UILogic call
 * and the version text is filled from GameRoot. The sound and no-ads handlers update the panel
 * from the integer code UILogic returns, and their public switch flags can turn those handlers
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuPanelCpnt : Panel
{
    public Button btnStart;
    public Button btnNoAds;
    public Button btnSoundOn;
    public Button btnSoundOff;
    public Button btnRate;
    public Button btnIAP;

    public GameObject adsPurchasedTip;

    public Text txtVersin;

    public bool btnStartSwitch = true;
    public bool btnNoAdsSwitch = true;
    public bool btnSoundSwitch = true;
    public bool btnRateSwitch = true;
    public bool btnIAPSwitch = true;
    protected override void InitMenu()
    {
        base.InitMenu();
        // Each button is optional, and one left unassigned in the Inspector simply gets no
        // listener.
        if (btnStart)
        {
            btnStart.onClick.AddListener(StartGame);
        }
        // Both sound buttons share one handler, which decides the direction from whichever of the
        // two is currently active.
        if (btnSoundOn)
        {
            btnSoundOn.onClick.AddListener(BtnSoundHandler);
        }
        if (btnSoundOff)
        {
            btnSoundOff.onClick.AddListener(BtnSoundHandler);
        }
        if (btnRate)
        {
            btnRate.onClick.AddListener(OpenRatePage);
        }
        if (btnNoAds)
        {
            btnNoAds.onClick.AddListener(BtnNoAdsHandler);
        }
        if (btnIAP)
        {
            btnIAP.onClick.AddListener(IAP);
        }

        // Unlike the buttons, txtVersin is used without a check, so it must be assigned.
        txtVersin.text = GameRoot.instance.version;
    }
    void IAP()
    {
        UILogic.IAP();
    }
    void StartGame()
    {
        UILogic.StartNewGame();
    }
    void OpenRatePage()
    {
        UILogic.OpenRate();
    }
    void BtnSoundHandler()
    {
        if (btnSoundSwitch)
        {
            // Passes whether the off button is showing; code 0 then shows the off button, 1 shows
            // the on button, and any other code leaves both as they are.
            int resultCode = UILogic.SoundSwitch(btnSoundOff.gameObject.activeSelf);
            if (resultCode == 0)
            {
                btnSoundOn.gameObject.SetActive(false);
                btnSoundOff.gameObject.SetActive(true);
            }
            else if (resultCode == 1)
            {
                btnSoundOn.gameObject.SetActive(true);
                btnSoundOff.gameObject.SetActive(false);
            }
        }
    }
    void BtnNoAdsHandler()
    {
        if (btnNoAdsSwitch)
        {
            // Only code 0 shows the purchased tip; any other code changes nothing on this panel.
            int resultCode = UILogic.NoAd();
            if (resultCode == 0)
            {
                //购买去广告成功
                adsPurchasedTip.SetActive(true);
            }
        }
    }
}
