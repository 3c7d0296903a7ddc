/*
 * A barrier that, once OpenDoor is called, plays its non-looping dead animation and its sound,
 * then deactivates itself a second later.
 */
using UnityEngine;

public class PowerDownBlockInstant : CubeCpnt
{
    [SerializeField]
    private SkeletonAnimation anim;

    AudioSource audioSource;

    void Awake()
    {
        type = CubeType.PowerDownBlockInstant;
    }

    void Start()
    {
        AudioInit();
    }

    void OnEnable()
    {
        // Re-enabling restores the idle loop after an earlier OpenDoor.
        anim.loop = true;
    }

    public void OpenDoor()
    {
        anim.loop = false;
        anim.AnimationName = "dead";
        // The delay lets the dead animation show before the object disappears.
        Invoke("HideSelf", 1);
        audioSource.Play();
    }

    void HideSelf()
    {
        gameObject.SetActive(false);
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
