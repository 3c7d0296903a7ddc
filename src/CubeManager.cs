/*
 * Maps block types to name strings when the type is first used, and keeps a cache of loaded
 * prefabs keyed by name. It also moves block instances between a visible pool and a hidden pool.
 * CreateCube reactivates a hidden instance of the requested type, and RemoveCube deactivates one
 * and puts it back, so instances are recycled rather than destroyed. Both pool methods index the
 * pools by type, so a list for that type must already exist in each pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 方块管理类
/// </summary>
public class CubeManager
{
    public static Dictionary<CubeType, string> cubeTypeDict;
    /// <summary>
    /// 预加载对象池
    /// </summary>
    private static Dictionary<string, GameObject> cubeDict;
    /// <summary>
    /// 实例化对象池
    /// </summary>
    private static Dictionary<CubeType, List<GameObject>> visibleCubePool;
    /// <summary>
    /// 隐藏的实例化对象池
    /// </summary>
    private static Dictionary<CubeType, List<GameObject>> hiddenCubePool;

    static CubeManager()
    {
        cubeTypeDict = new Dictionary<CubeType, string>();
        cubeDict = new Dictionary<string, GameObject>();
        visibleCubePool = new Dictionary<CubeType, List<GameObject>>();
        hiddenCubePool = new Dictionary<CubeType, List<GameObject>>();
        // Init runs once, here. Calling it again throws, because AddToCubePool uses Dictionary.Add
        // and every key would already be present.
        Init();
    }
    /// <summary>
    /// 初始化池 增加方块类型时应写入
    /// </summary>
    public static void Init()
    {
        AddToCubePool(CubeType.Wall, "Wall");
        AddToCubePool(CubeType.PowerColor, "PowerColor");
        AddToCubePool(CubeType.PowerDownDoor, "PowerDownDoor");
        AddToCubePool(CubeType.PowerDownDoorKey, "PowerDownDoorKey");
        AddToCubePool(CubeType.PowerDownBlockInstant, "PowerDownBlockInstant");
        AddToCubePool(CubeType.PowerDownBlockInstantTrigger, "PowerDownBlockInstantTrigger");
        AddToCubePool(CubeType.PowerDownBlockContinuely, "PowerDownBlockContinuely");
        AddToCubePool(CubeType.PowerDownBlockContinuelyTriger, "PowerDownBlockContinuelyTriger");
        AddToCubePool(CubeType.PowerVortex, "PowerDownVortex");
        AddToCubePool(CubeType.PowerVortexAnticolckwise, "PowerVortexAnticolckwise");
        AddToCubePool(CubeType.PowerUpFlowerWall, "PowerUpFlowerWall");
        AddToCubePool(CubeType.PowerUpFlowerLight, "PowerUpFlowerLight");
        AddToCubePool(CubeType.PowerDownBlockLaserWhite, "PowerDownBlockLaserWhite");
        AddToCubePool(CubeType.PowerDownBlockLaserBlack, "PowerDownBlockLaserBlack");
        AddToCubePool(CubeType.Coin, "Coin");
        AddToCubePool(CubeType.SpawnPoint, "SpawnPoint");
    }
    /// <summary>
    /// 创建方块
    /// </summary>
    public static GameObject CreateCube(CubeType type)
    {
        GameObject cube = null;
        // Takes the oldest hidden instance, at index 0, and moves it to the visible list. The
        // indexer throws KeyNotFoundException if visibleCubePool has no list for this type.
        if (hiddenCubePool.ContainsKey(type) && hiddenCubePool[type].Count > 0)
        {
            cube = hiddenCubePool[type][0];
            visibleCubePool[type].Add(cube);
            hiddenCubePool[type].RemoveAt(0);
            cube.SetActive(true);
        }
        // Null when no block of this type is hidden; callers must handle it.
        return cube;
    }
    /// <summary>
    /// 移除方块
    /// </summary>
    public static void RemoveCube(GameObject cube)
    {
        // The block's type comes from its CubeCpnt component, so a block without one fails here.
        // The block is unparented and deactivated so that CreateCube can hand it out again later.
        CubeType type = cube.GetComponent<CubeCpnt>().type;
        hiddenCubePool[type].Add(cube);
        visibleCubePool[type].Remove(cube);
        cube.transform.SetParent(null);
        cube.SetActive(false);
    }
    /// <summary>
    /// 缓存方块预制体
    /// </summary>
    public static void AddCacheCube(string cubeName)
    {
        // Names that are already cached skip loading, so repeated calls load each prefab through
        // ResLoad only once.
        if (cubeDict.ContainsKey(cubeName))
        {
            return;
        }
        GameObject cube = ResLoad.LoadCubeCache(cubeName);
        cubeDict.Add(cubeName, cube);
    }
    /// <summary>
    /// 获取方块实例化
    /// </summary>
    public static GameObject GetCacheCube(string cubeName)
    {
        // Returns the cached prefab itself, or null if AddCacheCube has not cached this name yet.
        if (cubeDict.ContainsKey(cubeName))
        {
            return cubeDict[cubeName];
        }
        return null;
    }
    /// <summary>
    /// 初始化对象池
    /// </summary>
    private static void AddToCubePool(CubeType type, string name)
    {
        // Only records the name for the type; no object is loaded or created here.
        cubeTypeDict.Add(type, name);
    }
}
