/*
 * Loads assets and prefabs from Unity's Resources folders by fixed path prefixes and puts the
 * instances under GameRoot.instance, which must exist before any loader that parents to it runs.
 * Most loaders follow one pattern: build a path, load, instantiate, parent, then reset scale and
 * name. Map loading has two stages. LoadMapPathListByType or LoadMapPath picks a level text file,
 * then LoadMap(string) parses it with ParseMap, builds cubes from CubeManager's cache and wires
 * each cube into a MapCpnt. LoadMapFromInfo reads a simpler format through ParseMapInfo, and
 * ResetTransform is the placement step they share.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;

public class ResLoad {

    /// <summary>
    /// Returns the prefab asset itself, not an instance, so callers must instantiate it.
    /// Resources.Load gives null when nothing is found at "Prefab/Wall/" plus the name.
    /// </summary>
    public static GameObject LoadCubeCache(string cubeName){
        string path = "Prefab/Wall/";
        GameObject cube = Resources.Load<GameObject>(path + cubeName);
        return cube;
    }

    /// <summary>
    /// The path is used as given, relative to a Resources folder. SetParent keeps the world
    /// position and rotation the clone was created with.
    /// </summary>
    public static GameObject Load (string path) {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(path));
        obj.transform.SetParent(GameRoot.instance.transform);
        return obj;
    }

    public static GameObject LoadRole (string roleName) {
        string path = "Prefab/Role/";
        // The role is spawned at the root's world position. Assigning transform.parent keeps that
        // world placement, so its local position under the root comes out as zero.
        GameObject newRole =GameObject.Instantiate(Resources.Load(path + roleName,typeof(GameObject)),GameRoot.instance.transform.position,Quaternion.identity) as GameObject;
        newRole.transform.parent = GameRoot.instance.transform;
        // Naming the object after roleName drops the "(Clone)" suffix Unity adds, so the object's
        // name matches the resource it came from.
        newRole.name = roleName;
        return newRole;
    }
    public static GameObject LoadToturial(string name){
        string path = "Prefab/Toturial/";
        GameObject newToturial = GameObject.Instantiate(Resources.Load(path + name,typeof(GameObject)),GameRoot.instance.transform.position,Quaternion.identity) as GameObject;
        newToturial.transform.SetParent(GameRoot.instance.transform);
        // SetParent keeps world scale by adjusting local scale, so local scale is forced back to
        // one here. LoadLogo, LoadBG and LoadUI repeat the same step.
        newToturial.transform.localScale = Vector3.one;
        newToturial.name = name;
        return newToturial;
    }
    public static GameObject LoadScene(string sceneName){
        string path = "Prefab/Scene/";
        GameObject tempScene = GameObject.Instantiate(Resources.Load<GameObject>(path + sceneName));
        // ResetTransform puts the scene at the root's local origin with unit scale, whatever
        // position the prefab was saved at.
        ResetTransform(tempScene.transform, GameRoot.instance.transform, Vector3.zero);
        tempScene.name = sceneName;
        return tempScene;
    }

    public static AudioClip LoadSound (string name) {
        string path = "Sound/";
        // Instantiate clones the loaded clip, so the rename below changes the copy and not the
        // asset Resources returned.
        AudioClip audio = GameObject.Instantiate(Resources.Load<AudioClip>(path + name));
        audio.name = name;
        return audio;
    }

    public static GameObject LoadLogo(string logoName){
        string path = "Prefab/Logo/";
        GameObject newLogo = GameObject.Instantiate(Resources.Load(path + logoName, typeof(GameObject)),GameRoot.instance.transform.position,Quaternion.identity) as GameObject;
        newLogo.transform.SetParent(GameRoot.instance.transform);
        newLogo.transform.localScale = Vector3.one;
        newLogo.name = logoName;
        return newLogo;
    }

    public static GameObject LoadBG(string bgName){
        string path = "Prefab/BG/";
        GameObject newBG = GameObject.Instantiate(Resources.Load(path + bgName),GameRoot.instance.transform.position,Quaternion.identity) as GameObject;
        newBG.transform.SetParent(GameRoot.instance.transform);
        newBG.transform.localScale = Vector3.one;
        newBG.name = bgName;
        return newBG;
    }

    public static GameObject LoadUI(string path, string name = ""){
        path = "Prefab/UI/" + path;

        // The clone is created at the root's world position and then parented, so its local
        // position under the root is zero.
        GameObject obj = GameObject.Instantiate(Resources.LoadAsync(path).asset,GameRoot.instance.transform.position,Quaternion.identity) as GameObject;
        obj.transform.SetParent(GameRoot.instance.transform);
        obj.transform.localScale = Vector3.one;

        // With the default empty name, Unity's "(Clone)" suffix is stripped instead. For example,
        // a prefab "Shop" instantiated as "Shop(Clone)" ends up named "Shop".
        if(name != string.Empty){
            obj.name = name;
        }else{
            obj.name = obj.name.Replace("(Clone)", string.Empty);
        }
        return obj;
    }

    /// <summary>
    /// 根据地图类型，加载地图信息文件路径集合
    /// </summary>
    /// <returns>The map path list by type.</returns>
    /// <param name="type">Type.</param>
    public static List<string> LoadMapPathListByType(MapType type){
        // Each listed MapType picks its own folder under "Level/". Any other value, such as
        // Initial, leaves path empty.
        string path = string.Empty;
        switch (type)
        {
            case MapType.Default:
                path = "Level/Default/";
                break;
            case MapType.Red:
                path = "Level/Red/";
                break;
            case MapType.Green:
                path = "Level/Green/";
                break;
            case MapType.Purple:
                path = "Level/Purple/";
                break;
            case MapType.Yellow:
                path = "Level/Yellow/";
                break;
            case MapType.Blue:
                path = "Level/Blue/";
                break;
            default:
                break;
        }
        List<string> pathList = new List<string>();
        // Every text asset in the folder counts as a level file except the weight table, which
        // LoadMapPath reads instead. Each entry is folder plus asset name: "Level/Red/" and "A1"
        // give "Level/Red/A1", the form LoadMap(string) takes.
        TextAsset[] textList = Resources.LoadAll<TextAsset>(path);
        for (int i = 0; i < textList.Length; i++)
        {
            if(textList[i].name == "WeightMap")
                continue;
            pathList.Add(path + textList[i].name);
        }
        return pathList;
    }

    /// <summary>
    /// 根据地图类型加载权重表，确定加载哪张地图
    /// </summary>
    /// <returns>The map path.</returns>
    /// <param name="type">Type.</param>
    public static string LoadMapPath(MapType type){
        string path = string.Empty;
        switch (type)
        {
            case MapType.Default:
                path = "Level/Default/";
                break;
            case MapType.Red:
                path = "Level/Red/";
                break;
            case MapType.Green:
                path = "Level/Green/";
                break;
            case MapType.Purple:
                path = "Level/Purple/";
                break;
            case MapType.Yellow:
                path = "Level/Yellow/";
                break;
            case MapType.Blue:
                path = "Level/Blue/";
                break;
            default:
                break;
        }
        // The weight table has one row per '\r'-separated line. Each row is tab-separated, with an
        // integer weight first and one or more map names after it.
        string[] rows = Resources.Load<TextAsset>(path + "WeightMap").text.Split('\r');
        int weight = 0;
        string mapName = string.Empty;
        while (true)
        {
            // This is rejection sampling. A random row is drawn and kept only if its weight beats
            // a random number from 0 to 1000. A row of weight 250 passes about one try in four,
            // and a weight of 1000 or more passes almost every try, so heavier rows win more
            // often.
            int index = UnityEngine.Random.Range(0, rows.Length);
            string[] mapInfo = rows[index].Split('\t');
            
            // int.Parse allows leading white space, so a '\n' left at the start of a row by CRLF
            // line breaks still parses.
            weight = int.Parse(mapInfo[0]);
            if(weight > UnityEngine.Random.value * 1000)
            {
                // Random.Range with int bounds excludes the upper bound, so this picks evenly
                // among the names after the weight and never the weight field itself.
                mapName = mapInfo[UnityEngine.Random.Range(1, mapInfo.Length)];
                break;
            }
        }
        // The result is folder plus map name, ready for LoadMap(string).
        return path + mapName;
    }

    /// <summary>
    /// 根据地图类型，加载地图预制体集合
    /// </summary>
    /// <returns>The map.</returns>
    /// <param name="type">Type.</param>
    public static IEnumerator LoadMap(MapType type, List<GameObject> mapList){
        string path = string.Empty;
        switch (type){
            case MapType.Red:
                path = "Map/Red/";
                break;
            case MapType.Green:
                path = "Map/Green/";
                break;
            case MapType.Yellow:
                path = "Map/Yellow/";
                break;
            case MapType.Blue:
                path = "Map/Blue/";
                break;
            case MapType.Purple:
                path = "Map/Purple/";
                break;
            case MapType.Default:
                path = "Map/Default/";
                break;
            // In this overload Initial's folder is "Map/Initial", written without the trailing
            // slash the other folders have. Any value not listed leaves path empty.
            case MapType.Initial:
                path = "Map/Initial";
                break;
        }
        // This overload runs as a coroutine. The caller passes the list to fill, and maps are
        // appended to it, never cleared. Each instance is parented to the root, given unit scale
        // and deactivated.
        GameObject[] mapTempArray = Resources.LoadAll<GameObject>(path);
        GameObject map;
        for (int i = 0; i < mapTempArray.Length; i++){
            map = GameObject.Instantiate(mapTempArray[i]);
            map.transform.SetParent(GameRoot.instance.transform);
            map.transform.localScale = Vector3.one;
            map.SetActive(false);
            mapList.Add(map);
            // Yielding null after each map spreads the instantiation over frames, one map per
            // frame. The last value yielded is the string "done", so code stepping the enumerator
            // can tell the end from Current.
            yield return null;
        }
        yield return "done";
    }

    /// <summary>
    /// 加载地图集合
    /// </summary>
    /// <returns>The map.</returns>
    /// <param name="type">Type.</param>
    public static List<GameObject> LoadMap(MapType type){
        string path = string.Empty;
        switch (type)
        {
            case MapType.Red:
                path = "Map/Red/";
                break;
            case MapType.Green:
                path = "Map/Green/";
                break;
            case MapType.Yellow:
                path = "Map/Yellow/";
                break;
            case MapType.Blue:
                path = "Map/Blue/";
                break;
            case MapType.Purple:
                path = "Map/Purple/";
                break;
            case MapType.Default:
                path = "Map/Default/";
                break;
			case MapType.Initial:
				// In this overload Initial uses the "Map" folder itself rather than "Map/Initial".
				path = "Map";
				break;
			default:
                break;

        }
        // Unlike the coroutine overload, every map is instantiated in one frame and left active.
        GameObject[] mapTempArray = Resources.LoadAll<GameObject>(path);
        List<GameObject> mapList = new List<GameObject>();
        GameObject map;
        for (int i = 0; i < mapTempArray.Length; i++)
        {
            map = GameObject.Instantiate(mapTempArray[i]);
            map.transform.SetParent(GameRoot.instance.transform);
            map.transform.localScale = Vector3.one;
            mapList.Add(map);
        }
        return mapList;
    }

    /// <summary>
    /// 根据地图文件路径加载地图
    /// </summary>
    /// <returns>The map.</returns>
    /// <param name="path">Path.</param>
    public static GameObject LoadMap(string path){
        // The map root is an empty GameObject. Its MapCpnt is subscribed to three GameRoot events,
        // so mode, instant colour and wall scale changes from GameRoot reach this map.
        GameObject map = new GameObject();
        MapCpnt mapComponent = map.AddComponent<MapCpnt>();
        GameRoot.instance.ChangeModeEvt += mapComponent.ChangeMode;
        GameRoot.instance.MapChangeColorInstantly += mapComponent.ChangeModeInstantly;
        GameRoot.instance.ResetWallScaleEvt += mapComponent.ResetWallScale;
        // Parsing happens after the subscriptions and before any cube exists. Each cube built
        // below is then attached to these handlers through mapComponent.
        List<CubeInfo> mapInfo = ParseMap(path);
        // The map is named after its file, without the folder, such as "Level/Green/".
        map.name = path.Substring(path.LastIndexOf('/') + 1);
        for (int i = 0; i < mapInfo.Count; i++)
        {
            // Entries of type None are skipped, so they produce no cube.
            if(mapInfo[i].type == CubeType.None)
                continue;
            // The key from cubeTypeDict goes to AddCacheCube and then GetCacheCube, and the
            // returned object is cloned, so each map gets its own copies.
            CubeManager.AddCacheCube(CubeManager.cubeTypeDict[mapInfo[i].type]);
            GameObject cube = GameObject.Instantiate(CubeManager.GetCacheCube(CubeManager.cubeTypeDict[mapInfo[i].type]));
            if(cube != null){
                cube.transform.SetParent(map.transform);
                cube.transform.localPosition = mapInfo[i].localPosition;
                cube.GetComponent<CubeCpnt>().group = mapInfo[i].group;
                // The switch reads the type stored on the instantiated cube's CubeCpnt, not the
                // parsed type, and files each component into the matching MapCpnt list or event.
                // Coin and unlisted types get no wiring. flowerLight is a single field, so when
                // there are several flower lights the last one wins.
                switch (cube.GetComponent<CubeCpnt>().type)
                {
                    case CubeType.Wall:
                        mapComponent.ChangeColorInstantly += cube.GetComponent<WallCpnt>().ChangeColorInstantly;

                        break;
                    case CubeType.PowerColor:
                        mapComponent.powerColors.Add(cube.GetComponent<PowerColorCpnt>());
                        break;
                    case CubeType.PowerDownDoor:
                        mapComponent.doors.Add(cube.GetComponent<PowerDownDoorCpnt>());
                        break;
                    case CubeType.PowerDownDoorKey:
                        mapComponent.keys.Add(cube.GetComponent<PowerDownDoorKeyCpnt>());
                        break;
                    case CubeType.PowerDownBlockInstant:
                        mapComponent.instantBlocks.Add(cube.GetComponent<PowerDownBlockInstant>());
                        break;
                    case CubeType.PowerDownBlockInstantTrigger:
                        mapComponent.instantBlockTriggers.Add(cube.GetComponent<PowerDownBlockInstantTrigger>());
                        break;
                    case CubeType.PowerDownBlockContinuely:
                        mapComponent.continuelyBlocks.Add(cube.GetComponent<PowerDownBlockContinuely>());
                        break;
                    case CubeType.PowerDownBlockContinuelyTriger:
                        mapComponent.continuelyBlockTriggers.Add(cube.GetComponent<PowerDownBlockContinuelyTriger>());
                        break;
                    case CubeType.PowerVortex:
                        mapComponent.vortex_in.Add(cube.GetComponent<PowerDownVortex>());
                        break;
                    case CubeType.PowerVortexAnticolckwise:
                        mapComponent.vortex_out.Add(cube.GetComponent<PowerDownVortex>());
                        break;
                    case CubeType.PowerUpFlowerLight:
                        mapComponent.flowerLight = cube.GetComponent<PowerUpFlowerLight>();
                        break;
                    case CubeType.PowerUpFlowerWall:
                        mapComponent.flowerWalls.Add(cube.GetComponent<PowerUpFlowerWall>());
                        mapComponent.ChangeColor += cube.GetComponent<PowerUpFlowerWall>().ChangeColor;
                        mapComponent.ChangeColorInstantly += cube.GetComponent<PowerUpFlowerWall>().ChangeColorInstantly;
                        break;
                    case CubeType.Coin:
                        break;
                    case CubeType.SpawnPoint:
                        mapComponent.spawnPoint.Add(cube.GetComponent<SpawnPoint>());
                        break;
                    default:
                        break;
                }
            }
        }
        // The finished map goes under the root at local (5000, 0) with unit scale. The cubes keep
        // the local positions set above, relative to the map.
        ResetTransform(map.transform, GameRoot.instance.transform, new Vector2(5000,0));
        return map;
    }

    /// <summary>
    /// 解析地图信息
    /// </summary>
    /// <returns>The map.</returns>
    /// <param name="path">Path.</param>
    static List<CubeInfo> ParseMap(string path){
        List<CubeInfo> info = new List<CubeInfo>();
        // Records are separated by '|' and the last element is skipped, so the text must end with
        // '|'. Each record looks like "(x,y)&GT": the brackets are stripped, G is a one-digit
        // group and the rest is the CubeType number, for example "(1.5,2)&312" gives group 3 and
        // type 12.
        string[] records = Resources.Load<TextAsset>(path).text.Split('|');
        for (int i = 0; i < records.Length - 1; i++){	
            CubeInfo newInfo = new CubeInfo();
            string[] strList = records[i].Split('&');
            string[] strVec3 = strList[0].Substring(1,strList[0].Length - 2).Split(',');
            float x = float.Parse(strVec3[0]);
            float y = float.Parse(strVec3[1]);
            // x and y are read with float.Parse, which follows the current culture's decimal
            // separator. The Vector3 built with z 0 is narrowed to a Vector2 here.
            Vector2 tempTarget = new Vector3(x,y);
            newInfo.localPosition = tempTarget;
            newInfo.type = (CubeType)(int.Parse(strList[1].Substring(1)));
            newInfo.group = int.Parse(strList[1].Substring(0, 1));
            info.Add(newInfo);
        }
        return info;
    }

    /// <summary>
    /// 加载地图
    /// </summary>
    /// <returns>The map.</returns>
    /// <param name="mapName">Map name.</param>
    /// <param name="parent">Parent.</param>
    public static GameObject LoadMapFromInfo(string mapName, GameObject parent){
        // Builds a plain copy of a level with no MapCpnt, event hooks or groups: only cubes placed
        // by ResetTransform under a new root. That root is then put at the origin of parent with
        // unit scale.
        GameObject map = new GameObject();
        // mapName is relative to "Level/" and uses ParseMapInfo's format, not ParseMap's.
        List<CubeInfo> mapInfo = ParseMapInfo(mapName);
        map.name = mapName;
        for (int i = 0; i < mapInfo.Count; i++){
            if(mapInfo[i].type == CubeType.None){
                continue;
            }
            CubeManager.AddCacheCube (CubeManager.cubeTypeDict [mapInfo [i].type]);
			GameObject cube = GameObject.Instantiate(CubeManager.GetCacheCube (CubeManager.cubeTypeDict [mapInfo [i].type]));
            if(cube != null){
                ResetTransform(cube.transform, map.transform, mapInfo[i].localPosition);
            }
        }
        ResetTransform(map.transform, parent.transform, Vector2.zero); 
        return map;
    }

    static List<CubeInfo> ParseMapInfo(string mapName){
        // Uses the same "(x,y)&T|" record layout as ParseMap, but the whole text after '&' is the
        // CubeType number and no group digit is read. For example, "(0,3)&5|" gives position (0,
        // 3) and type 5, and group is not set.
        string path = "Level/" + mapName;
        List<CubeInfo> info = new List<CubeInfo>();
        string[] records = Resources.Load<TextAsset>(path).text.Split('|');
        for (int i = 0; i < records.Length - 1; i++){	
            CubeInfo newInfo = new CubeInfo();
            string[] strList = records[i].Split('&');
            string[] strVec3 = strList[0].Substring(1,strList[0].Length - 2).Split(',');
            float x = float.Parse(strVec3[0]);
            float y = float.Parse(strVec3[1]);
            Vector2 tempTarget = new Vector3(x,y);
            newInfo.localPosition = tempTarget;
            newInfo.type = (CubeType)(int.Parse(strList[1]));
            info.Add(newInfo);
        }
        return info;
    }

    /// <summary>
    /// This is the shared placement step. SetParent keeps world values, so position and scale are
    /// overwritten afterwards in the parent's space. The child ends up at local (x, y, 0) with unit
    /// scale, whatever its earlier placement.
    /// </summary>
    static void ResetTransform(Transform child, Transform parent, Vector2 position){
        child.SetParent(parent);
        child.localPosition = new Vector3(position.x, position.y, 0);
        child.localScale = Vector3.one;
    }
}
