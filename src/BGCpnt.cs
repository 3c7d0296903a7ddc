using UnityEngine;

/// <summary>
/// 背景，显示 GameRoot.bgColor
/// </summary>
public class BGCpnt : MonoBehaviour
{
    private SpriteRenderer sprite;

    void Awake()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
    }

    void Update()
    {
        // GameRoot.ColorTrans blends bgColor every frame; the background just shows it.
        sprite.color = GameRoot.instance.bgColor;
    }

    /// <summary>
    /// 立即切换到当前模式的背景色
    /// Also sets GameRoot.bgColor, or the next ColorTrans would blend back from the old colour.
    /// Modes without a background colour (Initial, simpleTest) keep the current one.
    /// </summary>
    public void ChangeColorInstantly()
    {
        BGColor key;
        switch (GameRoot.instance.gameMode)
        {
            case MapType.Red:
                key = BGColor.Red;
                break;
            case MapType.Green:
                key = BGColor.Green;
                break;
            case MapType.Yellow:
                key = BGColor.Yellow;
                break;
            case MapType.Blue:
                key = BGColor.Blue;
                break;
            case MapType.Purple:
                key = BGColor.Purple;
                break;
            case MapType.Default:
                key = BGColor.Default;
                break;
            default:
                return;
        }
        GameRoot.instance.bgColor = ColorMgr.bgColorDict[key];
        sprite.color = GameRoot.instance.bgColor;
    }
}
