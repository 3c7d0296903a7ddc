using UnityEngine;

/// <summary>
/// 地图方块基类
/// </summary>
public class CubeCpnt : MonoBehaviour
{
    //方块类型，CubeManager 和 ResLoad 按它分类
    public CubeType type;
    //分组，由地图文件写入
    public int group;
}
