/*
 * Cycles a power-up through colors every half second and, when the player touches it, switches the
 * game to the color it is showing. FlushInOrder advances index and plays that color's animation,
 * storing the color in mode. The trigger later applies mode to GameRoot, the map and the running
 * panel.
 */
using UnityEngine;

public class PowerColorCpnt : CubeCpnt
{
    [SerializeField]
    private SkeletonAnimation anim;

    private int index;
    private MapType mode;

    void Awake()
    {
        type = CubeType.PowerColor;
    }

    void Start()
    {
        if (anim.state != null)
        {
            // Queues the looping base animation on track 1, apart from the color animations on
            // track 0.
            anim.state.AddAnimation(1, "anim", true, 0.1f);
        }
    }

    void OnEnable()
    {
        // Starts at once and repeats every 0.5 s; OnDisable cancels it, so re-enabling does not
        // stack repeats.
        InvokeRepeating("FlushColor", 0, 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    #region update color
    void FlushColor()
    {
        FlushInOrder();
    }

    void UpdateIndexInOrder()
    {
        index++;
        // Wraps past Purple back to 0, then recurses past the current game mode and Yellow, so the
        // cycle never offers either of them.
        if (index > (int)MapType.Purple)
        {
            index = 0;
        }

        if (index == (int)GameRoot.instance.gameMode || index == (int)MapType.Yellow)
        {
            UpdateIndexInOrder();
        }
    }

    void FlushInOrder()
    {
        UpdateIndexInOrder();
        mode = (MapType)index;
        switch (mode)
        {
            case MapType.Default:
                anim.state.SetAnimation(0, "default2", false);
                break;
            case MapType.Red:
                anim.state.SetAnimation(0, "red2", false);
                break;
            case MapType.Green:
                anim.state.SetAnimation(0, "green2", false);
                break;
            case MapType.Yellow:
                anim.state.SetAnimation(0, "yellow2", false);
                break;
            case MapType.Blue:
                anim.state.SetAnimation(0, "blue2", false);
                break;
            case MapType.Purple:
                anim.state.SetAnimation(0, "purple2", false);
                break;
            default:
                break;
        }
    }
    #endregion
    
    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Player":
                // Assigned before the calls below, so code that reads gameMode, such as
                // CameraCpnt.ChangeMode, sees the new color.
                GameRoot.instance.gameMode = mode;
                MapMgr.ReplaceNewMap(mode, transform.parent.gameObject);
                GameRoot.instance.ChangeMode();
                if (UIMgr.curPanel.GetComponent<RunningPanelCpnt>()) {
                    UIMgr.curPanel.GetComponent<RunningPanelCpnt>().FlushBonusTotal(LabelType.ChangeMode);
                }
                transform.parent.GetComponent<MapCpnt>().HidePowerColors();
                break;
            default:
                break;
        }
    }
}
