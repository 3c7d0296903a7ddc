/*
 * Holds two static lookup tables that map background and block colour keys to Unity Color values.
 * The static constructor fills both once, before any member of the type is first used.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorMgr : MonoBehaviour
{
    public static Dictionary<BGColor, Color> bgColorDict;

    public static Dictionary<CubeColor, Color> cubeColorDict;

    static ColorMgr()
    {
        bgColorDict = new Dictionary<BGColor, Color>();
        cubeColorDict = new Dictionary<CubeColor, Color>();
        // Each byte value divided by 255 gives a channel in the 0..1 range; for example, 0xff /
        // 255 is 1.0. Add throws on a repeated key, so each enum value can appear only once per
        // table.
        bgColorDict.Add(BGColor.Default, new Color(0x1a / 255.0f, 0x34 / 255.0f, 0x4d / 255.0f));
        bgColorDict.Add(BGColor.Red, new Color(0.0667f, 0.0118f, 0.0157f));
        bgColorDict.Add(BGColor.Yellow, new Color(0.0627f, 0.051f, 0.0157f));
        bgColorDict.Add(BGColor.Green, new Color(0.0353f, 0.1333f, 0.0823f));
        bgColorDict.Add(BGColor.Purple, new Color(0.0667f, 0.0352f, 0.1764f));
        bgColorDict.Add(BGColor.Blue, new Color(0f, 0.0588f, 0.1647f));
        cubeColorDict.Add(CubeColor.Default, new Color(0xff / 255.0f, 0xff / 255.0f, 0xff / 255.0f));
        cubeColorDict.Add(CubeColor.Red, new Color(0.9803f, 0.0784f, 0.0784f));
        cubeColorDict.Add(CubeColor.Yellow, new Color(0.9647f, 0.3764f, 0.0784f));
        cubeColorDict.Add(CubeColor.Green, new Color(0.5176f, 1f, 0.4274f));
        cubeColorDict.Add(CubeColor.Purple, new Color(0.9803f, 0.2745f, 0.9019f));
        cubeColorDict.Add(CubeColor.Blue, new Color(0f, 0.4471f, 0.8392f));
    }
}
