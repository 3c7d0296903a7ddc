/*
 * A barrier that disappears while the player stands on its linked trigger and returns when the
 * player leaves. OpenDoor hides it and plays the emerge sound through AudioMgr; CloseDoor shows it
 * again and plays the vanish sound on its own AudioSource.
 */
using UnityEngine;

public class PowerDownBlockContinuely : CubeCpnt
{
    [SerializeField]
    private SkeletonAnimation anim;

    AudioSource audioSource;

    void Awake()
    {
        type = CubeType.PowerDownBlockContinuely;
    }

    void Start()
    {
        AudioInit();
    }

    void OnEnable()
    {
        anim.loop = true;
    }

    public void OpenDoor()
    {
        anim.loop = false;
        anim.AnimationName = "animation";
        gameObject.SetActive(false);
        AudioMgr.PlaypowerContinuEmergeSFX();
    }

    public void CloseDoor()
    {
        // Reactivating runs OnEnable, which turns looping back on.
        gameObject.SetActive(true);
        AudioVanish();
    }

    #region audio
    void AudioInit()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.powerContinuEmergeSFX);
        audioSource.spatialBlend = 0;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
    }

    void AudioVanish()
    {
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.powerContinuVanishSFX);
        audioSource.Play();
    }
    #endregion
}
