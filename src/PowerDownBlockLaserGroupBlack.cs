using UnityEngine;

/// <summary>
/// 黑色激光组，只作为 MapCpnt.blackLasers 的元素
/// </summary>
public class PowerDownBlockLaserGroupBlack : MonoBehaviour
{
}
