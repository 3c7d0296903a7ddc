/*
 * When it starts while the current panel has a RunningPanelCpnt, the label subscribes to that
 * panel's labelEvent. That event plays BonusAnim and marks the label as dying.
 */
using UnityEngine;
using UnityEngine.UI;


public class LabelCpnt : MonoBehaviour
{
    public LabelType type;

    public bool isDying = false;

    RunningPanelCpnt runningPanel;

    void Start()
    {
        // If the current panel has no RunningPanelCpnt, runningPanel stays null, the label never
        // subscribes, and OnDestroy skips the unsubscribe.
        if (UIMgr.curPanel.GetComponent<RunningPanelCpnt>())
        {
            runningPanel = UIMgr.curPanel.GetComponent<RunningPanelCpnt>();
            runningPanel.labelEvent += StartVanish;
        }
    }

    public void StartVanish()
    {
        GetComponent<Animator>().Play("BonusAnim");
        isDying = true;
    }

    private void DestroyMe()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        // Unsubscribes from the panel it subscribed to, whichever panel is current now.
        if (runningPanel)
        {
            runningPanel.labelEvent -= StartVanish;
        }
    }
}
