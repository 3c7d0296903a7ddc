/*
 * Cube component whose only data is the public rootLocalPosition vector.
 */
using UnityEngine;

/// <summary>
/// 生成点
/// </summary>
public class SpawnPoint : CubeCpnt
{
    public Vector3 rootLocalPosition;

    private void OnEnable()
    {
        
    }

}
