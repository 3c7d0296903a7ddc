/*
 * Sorts the map objects under GameRoot into per-colour lists by substrings of their names. Maps
 * are then handed out either at random from a colour list or, for tutorials, in name order. Placed
 * maps stack vertically, 1024 units apart, and at most four stay in visibleMapList; adding a fifth
 * deactivates the oldest. ReplaceNewMap swaps every visible map above a given one for maps of
 * another colour, and GetRevivePos reads spawn points from the second-newest visible map.
 * ClearMaps resets the visible window and the counters between runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// 地图管理类
/// </summary>
public class MapMgr
{
    /// <summary>
    /// easyCount, normalCount and hardCount set how many distinct paths GetMapPath draws from the
    /// Default, Red and Green map types.
    /// </summary>
    public static int easyCount = 1;

    public static int normalCount = 1;

    public static int hardCount = 1;
    //地图位置下标
    public static int mapSiteIndex = 0;
    //地图数量
    public static int mapCount = 0;
    //可更换地图列表,可见
    static List<GameObject> visibleMapList = new List<GameObject>();
    //地图列表,内存存储
    static List<GameObject> mapList = new List<GameObject>();
    //地图列表路径
    static List<string> mapPathList = new List<string>();
    // initial 类
    static List<GameObject> initialList = new List<GameObject>();
    // 教学地图列表,内存存储
    static List<GameObject> defaultList = new List<GameObject>();
    //red 类
    static List<GameObject> redList = new List<GameObject>();
    //绿 类  
    static List<GameObject> greenList = new List<GameObject>();
    //黄 类
    static List<GameObject> yellowList = new List<GameObject>();
    //紫 类
    static List<GameObject> purpleList = new List<GameObject>();
    //蓝 类
    static List<GameObject> blueList = new List<GameObject>();

    /// <summary>
    /// Loaded only by InitOld in Test mode. GetMap(MapType) returns it for any type that has no
    /// case of its own.
    /// </summary>
    static GameObject testMap;

    /// <summary>
    /// Alternates over the first two tutorial maps only; see ToturialMap.
    /// </summary>
    static int toturialMapIndex = 0;

    /// <summary>
    /// 初始化地图
    /// </summary>
    public static IEnumerator Init()
    {
        // The name checks are independent and case-sensitive, so one child can join several lists.
        // For example, a child whose name contains both "tutorial" and "red" is added to
        // defaultList and to redList.
        Transform root = GameRoot.instance.transform;
        for (int i = 0; i < root.childCount; i++)
        {
            if (root.GetChild(i).name.Contains("initial"))
            {
                initialList.Add(root.GetChild(i).gameObject);
            }
            if (root.GetChild(i).name.Contains("tutorial"))
            {
                defaultList.Add(root.GetChild(i).gameObject);
            }
            if (root.GetChild(i).name.Contains("red"))
            {
                redList.Add(root.GetChild(i).gameObject);
            }
            if (root.GetChild(i).name.Contains("green"))
            {
                greenList.Add(root.GetChild(i).gameObject);
            }
            if (root.GetChild(i).name.Contains("yellow"))
            {
                yellowList.Add(root.GetChild(i).gameObject);
            }
            if (root.GetChild(i).name.Contains("purple"))
            {
                purpleList.Add(root.GetChild(i).gameObject);
            }
            if (root.GetChild(i).name.Contains("blue"))
            {
                blueList.Add(root.GetChild(i).gameObject);
            }
        }
        // Tutorial maps are sorted by name, so ToturialMap serves them in the same order whatever
        // their order under GameRoot.
        defaultList = defaultList.OrderBy(map => map.name).ToList();
        // Yielding a nested IEnumerator makes Unity's coroutine runner wait for InitOld to finish
        // before "done" is yielded.
        if (GameRoot.instance.developMode == DevelopMode.Test) yield return InitOld();
        yield return "done";
    }
    /// <summary>
    /// 旧版地图初始化,不采用读预制件狂占内存方案
    /// </summary>
    public static IEnumerator InitOld()
    {
        yield return ResLoad.LoadMap(MapType.Initial, initialList);
        yield return ResLoad.LoadMap(MapType.Default, defaultList);
        yield return ResLoad.LoadMap(MapType.Green, greenList);
        yield return ResLoad.LoadMap(MapType.Red, redList);
        yield return ResLoad.LoadMap(MapType.Yellow, yellowList);
        yield return ResLoad.LoadMap(MapType.Blue, blueList);
        yield return ResLoad.LoadMap(MapType.Purple, purpleList);

        //加载测试地图
        if (GameRoot.instance.developMode == DevelopMode.Test)
        {
            // Takes the first TextAsset found under Resources/Level/Test. If that folder is empty,
            // indexing [0] throws.
            testMap = ResLoad.LoadMap("Level/Test/" + Resources.LoadAll<TextAsset>("Level/Test")[0].name);
            testMap.SetActive(false);
        }
        yield return "done";
    }

    /// <summary>
    /// 清空所有地图
    /// </summary>
    public static void ClearMaps()
    {
        // Maps are deactivated, not destroyed. The lists and counters are reset so that the next
        // run starts placing at position 0 again.
        for (int i = 0; i < visibleMapList.Count; i++)
        {
            visibleMapList[i].SetActive(false);
        }
        mapList.Clear();
        visibleMapList.Clear();
        mapPathList.Clear();
        mapSiteIndex = 0;
        mapCount = 0;
    }
    /// <summary>
    /// 移除地图
    /// </summary>
    public static void RemoveMap(GameObject map)
    {
        map.transform.SetParent(null);
        map.SetActive(false);
    }
    /// <summary>
    /// 获取地图 修改为名字
    /// </summary>
    public static GameObject GetMap(string mapName)
    {
        // Activates and returns the first inactive map with exactly this name. Active copies are
        // skipped so a map already on screen is not handed out twice. Returns null if every match
        // is active or none exists.
        for (int i = 0; i < mapList.Count; i++)
        {
            if (mapList[i].name == mapName)
            {
                if (mapList[i].activeSelf)
                {
                    continue;
                }
                mapList[i].SetActive(true);
                return mapList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取地图
    /// </summary>
    public static GameObject GetMap(MapType type)
    {
        switch (type)
        {
            case MapType.Initial:
                {
                    return RandomMapFromList(initialList);
                }
            case MapType.Default:
                {
                    return ToturialMap();
                }
            case MapType.Red:
                {
                    return RandomMapFromList(redList);
                }
            case MapType.Green:
                {
                    return RandomMapFromList(greenList);
                }
            case MapType.Yellow:
                {
                    return RandomMapFromList(yellowList);
                }
            case MapType.Blue:
                {
                    return RandomMapFromList(blueList);
                }
            case MapType.Purple:
                {
                    return RandomMapFromList(purpleList);
                }
            default:
                {
                    testMap.SetActive(true);
                    return testMap;
                }
        }
    }

    public static GameObject ToturialMap()
    {
        // The index runs 0, 1, 0, 1 and so on, so only defaultList[0] and defaultList[1] are ever
        // used. defaultList must hold at least two maps.
        if (toturialMapIndex > 1)
        {
            toturialMapIndex = 0;
        }
        GameObject map = defaultList[toturialMapIndex++];
        map.SetActive(true);
        return map;
    }
    /// <summary>
    /// 生成地图
    /// </summary>
    public static void SpawnMap()
    {
        // Stops placing once every map in mapList has been placed.
        if (mapSiteIndex == mapList.Count)
        {

            return;
        }
        GameObject map = MapMgr.GetMap(mapList[mapSiteIndex].name);
        // Worked example: site index 0 sits at y = -512, index 1 at 512 and index 2 at 1536, so
        // each new map is placed 1024 units above the previous one.
        map.transform.localPosition = new Vector3(0, mapSiteIndex * 1024 - 512, 0);
        mapSiteIndex++;
        // Keeps at most four maps visible: the oldest is deactivated and dropped before the new
        // one is added.
        if (visibleMapList.Count == 4)
        {
            visibleMapList[0].SetActive(false);
            visibleMapList.RemoveAt(0);
        }
        visibleMapList.Add(map);
        if (GameRoot.instance.platform == PlatForm.editor)
        {
            Debug.Log("最上方地图名：" + map.name);
        }
    }
    public static void SpawnMap(MapType type)
    {
        // The colour list must contain a map that is not already visible. Otherwise GetMap returns
        // null and the next line throws.
        GameObject map = GetMap(type);
        map.transform.localPosition = new Vector3(0, mapSiteIndex * 1024 - 512, 0);
        mapSiteIndex++;
        if (visibleMapList.Count == 4)
        {
            visibleMapList[0].SetActive(false);
            // Unlike the name-based overload, this one also moves the dropped map to x = 5000,
            // away from the column at x = 0.
            visibleMapList[0].transform.localPosition = new Vector3(5000, 0, 0);
            visibleMapList.RemoveAt(0);
        }
        visibleMapList.Add(map);
        if (Application.isEditor)
        {
            Debug.Log("最上方地图名：" + map.name);
        }
    }
    /// <summary>
    /// 添加地图
    /// </summary>
    private static void AddMap(GameObject map)
    {
        // Duplicates are ignored, so mapCount always equals mapList.Count.
        if (!mapList.Contains(map))
        {
            mapList.Add(map);
            mapCount++;
        }
    }
    /// <summary>
    /// 获取地图列表路径
    /// </summary>
    private static void GetMapPath()
    {
        mapPathList.Clear();
        // Each slot tries up to 50 draws to find a path that has not been chosen yet. If all 50
        // draws repeat earlier paths, the slot is left out and, in the editor, an error is logged.
        for (int i = 0; i < easyCount; i++)
        {
            int k = 50;
            while (k > 0)
            {
                k--;
                if (k == 0 && GameRoot.instance.platform == PlatForm.editor)
                {
                    Debug.LogError("简单难度地图数量不够");

                }
                string mapPath = ResLoad.LoadMapPath(MapType.Default);
                if (!mapPathList.Contains(mapPath))
                {
                    mapPathList.Add(mapPath);
                    break;
                }
            }
        }
        for (int i = 0; i < normalCount; i++)
        {
            int k = 50;
            while (k > 0)
            {
                k--;
                if (k == 0 && GameRoot.instance.platform == PlatForm.editor)
                {
                    Debug.LogError("普通难度地图数量不够");

                }
                string mapPath = ResLoad.LoadMapPath(MapType.Red);
                if (!mapPathList.Contains(mapPath))
                {
                    mapPathList.Add(mapPath);
                    break;
                }
            }
        }
        for (int i = 0; i < hardCount; i++)
        {
            int k = 50;
            while (k > 0)
            {
                k--;
                if (k == 0 && GameRoot.instance.platform == PlatForm.editor)
                {
                    Debug.LogError("困难难度地图数量不够");

                }
                string mapPath = ResLoad.LoadMapPath(MapType.Green);
                if (!mapPathList.Contains(mapPath))
                {
                    mapPathList.Add(mapPath);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 切换地图
    /// </summary>
    /// <param name="type">新地图类型</param>
    /// <param name="map">从此地图之后开始替换</param>
    public static void ReplaceNewMap(MapType type, GameObject map)
    {
        // Starts at the slot after map. If map is not visible, IndexOf returns -1 and every
        // visible slot is replaced. Each newcomer takes the position of the map it replaces.
        for (int i = visibleMapList.IndexOf(map) + 1; i < visibleMapList.Count; i++)
        {
            GameObject newMap = GetMap(type);
            // The empty for loop keeps calling GetMap until the candidate is not one of the
            // visible maps.
            for (; visibleMapList.Contains(newMap); newMap = GetMap(type))
            {
            }
            newMap.transform.localPosition = visibleMapList[i].transform.localPosition;
            visibleMapList[i].SetActive(false);
            visibleMapList[i] = newMap;
            newMap.SetActive(true);
            newMap.GetComponent<MapCpnt>().HidePowerColors();
        }
    }

    /// <summary>
    /// 随机地图
    /// </summary>
    /// <param name="mapList">指出地图列表</param>
    private static GameObject RandomMapFromList(List<GameObject> mapList)
    {
        // Tries up to 50 random redraws for a map that is not already visible. For example, if all
        // four maps in a four-map list are visible, the tries run out and null is returned. An
        // empty list also gives null.
        int safeCount = 50;
        if (mapList.Count > 0)
        {
            int index = Random.Range(0, mapList.Count);
            while (visibleMapList.Contains(mapList[index]))
            {
                index = Random.Range(0, mapList.Count);
                safeCount--;
                if (safeCount < 0)
                {
                    if (GameRoot.instance.platform == PlatForm.editor)
                    {
                        Debug.LogError("地图数量不够");
                    }
                    return null;
                }
            }
            mapList[index].SetActive(true);
            return mapList[index];
        }
        else
        {
            if (GameRoot.instance.platform == PlatForm.editor)
            {
                Debug.LogError("没有该颜色地图");
            }
            return null;
        }
    }
    /// <summary>
    /// 提供复活点
    /// </summary>
    public static Vector3[] GetRevivePos()
    {
        Vector3[] pos = new Vector3[2];
        // Reads the second-newest visible map, so at least two maps must be visible. With fewer
        // than two spawn points, both returned positions stay at Vector3.zero.
        SpawnPoint[] spawnPoints = visibleMapList[visibleMapList.Count - 2].GetComponent<MapCpnt>().spawnPoint.ToArray();
        if (spawnPoints.Length >= 2)
        {
            pos[0] = spawnPoints[0].transform.position;
            pos[1] = spawnPoints[1].transform.position;
        }
        else
        {
            Debug.LogError("复活点少于两个");
        }
        return pos;
    }
}
