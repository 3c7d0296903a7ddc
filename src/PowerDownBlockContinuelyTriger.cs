/*
 * Links a trigger area to a PowerDownBlockContinuely, opening the block while the player is inside
 * and closing it on exit.
 */
using UnityEngine;

public class PowerDownBlockContinuelyTriger : CubeCpnt
{
    public PowerDownBlockContinuely block;
    [SerializeField]
    private SkeletonAnimation anim;

    AudioSource audioSource;

    void Awake()
    {
        type = CubeType.PowerDownBlockContinuelyTriger;
    }

    void OnEnable()
    {
        anim.loop = true;
        // The null check keeps repeated enables from adding more than one AudioSource.
        if (audioSource == null)
        {
            AudioInit();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Stay fires every physics step, but the activeSelf test lets OpenDoor run once per stay,
        // because OpenDoor deactivates the block.
        if (other.CompareTag("Player") && block != null && block.gameObject.activeSelf)
        {
            block.OpenDoor();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player") && block != null)
        {
            block.CloseDoor();
        }
    }

    #region audio
    void AudioInit()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.powerInstantSFX);
        audioSource.spatialBlend = 0;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
    }
    #endregion
}
