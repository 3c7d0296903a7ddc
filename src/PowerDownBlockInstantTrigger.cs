/*
 * Raises eventTrigger when the player enters, then deactivates itself so it fires once.
 */
using UnityEngine;

public class PowerDownBlockInstantTrigger : CubeCpnt
{
    [SerializeField]
    private SkeletonAnimation anim;

    public delegate void VoidFunc();
    /// <summary>
    /// Parameterless event; subscribers run in subscription order before the trigger hides.
    /// </summary>
    public event VoidFunc eventTrigger;

    AudioSource audioSource;

    void Awake()
    {
        type = CubeType.PowerDownBlockInstantTrigger;
    }

    void OnEnable()
    {
        anim.loop = true;
    }

    void Start()
    {
        AudioInit();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // With no subscribers nothing happens and the trigger stays active, so a later entry
            // can still fire it.
            if (eventTrigger != null)
            {
                eventTrigger();
                gameObject.SetActive(false);
                return;
            }
        }
    }

    #region audio
    void AudioInit()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.powerTriggerSFX);
        audioSource.spatialBlend = 0;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
    }
    #endregion
}
