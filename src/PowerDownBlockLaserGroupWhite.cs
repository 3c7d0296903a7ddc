using UnityEngine;

/// <summary>
/// 白色激光组，只作为 MapCpnt.whiteLasers 的元素
/// </summary>
public class PowerDownBlockLaserGroupWhite : MonoBehaviour
{
}
