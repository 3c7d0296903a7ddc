/*
 * Exposes the most recently awakened instance as a static handle; isADSReady always reports ads as
 * not ready.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityAds : MonoBehaviour
{
    public static UnityAds Instance;
    private void Awake()
    {
        Instance = this;
    }
    public bool isADSReady(){
        return false;
    }
}
