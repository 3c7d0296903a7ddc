/*
 * Key pickup cube: when a Player enters its trigger, and only if keyEvent has a subscriber, it
 * adds one key, plays a sound and deactivates itself.
 */
using UnityEngine;

public class PowerDownDoorKeyCpnt : CubeCpnt
{
    public delegate void VoidFunc();
    public event VoidFunc keyEvent;

    void Awake()
    {
        type = CubeType.PowerDownDoorKey;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && keyEvent != null) {
            other.GetComponent<RoleCpnt>().KeyNum(1, false);
            AudioMgr.PlayPowerKeySFX();
            gameObject.SetActive(false);
        }
        
    }
}
