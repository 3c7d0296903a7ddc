/*
 * Pause panel that, after the base language setup, binds resume, restart and home to UILogic; home
 * calls EndGame rather than a return-to-menu call.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanelCpnt : Panel
{
    public Button btnResume;
    public Button btnRestart;
    public Button btnHome;

    protected override void InitMenu()
    {
        base.InitMenu();
        if (btnResume)
        {
            btnResume.onClick.AddListener(ResumeGame);
        }
        if (btnRestart)
        {
            btnRestart.onClick.AddListener(RestartGame);
        }
        if (btnHome)
        {
            btnHome.onClick.AddListener(HomeMenu);
        }
    }
    void RestartGame()
    {
        UILogic.StartNewGame();
    }
    void ResumeGame()
    {
        UILogic.ResumeGame();
    }
    void HomeMenu()
    {
        UILogic.EndGame();
    }
}
