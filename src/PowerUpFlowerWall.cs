using UnityEngine;

/// <summary>
/// 花墙：PowerUpFlowerLight 触发后依次消失（CubeMiss），地图重新启用时恢复（Revert）
/// </summary>
public class PowerUpFlowerWall : CubeCpnt
{
    //墙体贴图
    public SpriteRenderer sprite;

    //当前模式的墙色
    private Color targetColor = Color.white;

    void Awake()
    {
        type = CubeType.PowerUpFlowerWall;
        if (sprite == null)
        {
            sprite = GetComponentInChildren<SpriteRenderer>();
        }
    }

    void OnEnable()
    {
        ChangeColorInstantly();
    }

    void Update()
    {
        // Blends at GameRoot's rate, so the flower wall keeps pace with the ordinary walls.
        sprite.color = Color.Lerp(sprite.color, targetColor, GameRoot.instance.colorChangeSpeed);
    }

    /// <summary>
    /// 模式切换时调用，颜色在 Update 中渐变
    /// </summary>
    public void ChangeColor()
    {
        UpdateTargetColor();
    }

    /// <summary>
    /// 立即变为当前模式的墙色，用于初始化
    /// </summary>
    public void ChangeColorInstantly()
    {
        UpdateTargetColor();
        sprite.color = targetColor;
    }

    /// <summary>
    /// 花墙消失
    /// </summary>
    public void CubeMiss()
    {
        AudioMgr.PlaySFX(AudioCategory.powerFlowerWallSFX);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 恢复初始形态
    /// </summary>
    public void Revert()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Modes without a wall colour (Initial, simpleTest) keep the current target.
    /// </summary>
    void UpdateTargetColor()
    {
        switch (GameRoot.instance.gameMode)
        {
            case MapType.Red:
                targetColor = ColorMgr.cubeColorDict[CubeColor.Red];
                break;
            case MapType.Green:
                targetColor = ColorMgr.cubeColorDict[CubeColor.Green];
                break;
            case MapType.Yellow:
                targetColor = ColorMgr.cubeColorDict[CubeColor.Yellow];
                break;
            case MapType.Blue:
                targetColor = ColorMgr.cubeColorDict[CubeColor.Blue];
                break;
            case MapType.Purple:
                targetColor = ColorMgr.cubeColorDict[CubeColor.Purple];
                break;
            case MapType.Default:
                targetColor = ColorMgr.cubeColorDict[CubeColor.Default];
                break;
            default:
                break;
        }
    }
}
