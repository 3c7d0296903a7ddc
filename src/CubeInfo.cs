/*
 * Plain data record for one block: local position, type and group number.
 */
using UnityEngine;

/// <summary>
/// 方块信息类
/// </summary>
public class CubeInfo
{
    public Vector2 localPosition;
    public CubeType type;
    public int group;
}
