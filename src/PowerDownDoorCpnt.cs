/*
 * Locked door cube that opens when a player holding a key touches it. While closed, Update casts
 * four 0.4-unit rays (up, down, left, right) every frame. A hit on a Player whose KeyNum() is
 * above zero spends a key, plays the dead animation and the door sound, and hides the object one
 * second later. OnEnable resets it to closed with a looping idle, so a reactivated door can be
 * opened again.
 */
using UnityEngine;
using System.Linq.Expressions;

public class PowerDownDoorCpnt : CubeCpnt
{

    [SerializeField]
    SkeletonAnimation anim;

    bool isOpen;

    //音频
	private AudioSource audioSource;

    // Use this for initialization
    void Awake() {
        type = CubeType.PowerDownDoor;
    }
    void Start() {
        AudioInit();
    }
    void OnEnable() {
        // The skeleton's state can still be null on the first enable, so the idle name is only set
        // once that state exists.
        if (anim.state != null) {
            anim.AnimationName = "idle";
        }
        anim.loop = true;
        isOpen = false;
    }

    // Update is called once per frame
    void Update() {
        if (!isOpen)
        {
            RayDetect(Vector2.up);
            RayDetect(Vector2.down);
            RayDetect(Vector2.left);
            RayDetect(Vector2.right);
        }
    }

    public void OpenDoor() {
        anim.state.SetAnimation(0, "dead", false);
        anim.loop = false;
        // The one-second delay lets the non-looping dead animation play before the object is
        // deactivated.
        Invoke("HideSelf", 1);
        audioSource.Play();
    }

    /// <summary>
    /// 射线检测
    /// </summary>
    /// <param name="direction"></param>
    void RayDetect(Vector2 direction) {
        Vector2 origin = new Vector3(transform.position.x, transform.position.y);
        RaycastHit2D hit = 
            Physics2D.Raycast(origin, direction, 0.4f, 2048);
        if (hit.collider != null && hit.collider.CompareTag("Player")
            && hit.collider.GetComponent<RoleCpnt>().KeyNum() > 0) {
            hit.collider.GetComponent<RoleCpnt>().KeyNum(-1, false);
            OpenDoor();
            isOpen = true;
        }
    }

    void HideSelf() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 音频相关
    /// </summary>
    void AudioInit() {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.powerDoorSFX);
        audioSource.spatialBlend = 0;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y), Vector2.up * 0.4f);
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y), Vector2.down * 0.4f);
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y), Vector2.left * 0.4f);
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y), Vector2.right * 0.4f);
    }
}
