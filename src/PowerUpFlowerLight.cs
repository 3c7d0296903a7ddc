/*
 * Flower trigger that, on the first player contact, opens a light fan and makes a list of wall
 * cubes vanish one after another. ControlCubeMiss waits CubeMissStartTime, then calls CubeMiss on
 * each specialCube entry with CubeMissDeltaTime between them. ControlFan grows the light radius,
 * then its angle, and records the final values. StateChange, subscribed to the game root's state
 * event in Start, collapses the light outside RunningState and restores the recorded fan on
 * return. OnEnable calls Revert to reset the light, the animation and the one-shot flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpFlowerLight : CubeCpnt
{
    [Range(0f, 1f)]
    [SerializeField]
    public float CubeMissDeltaTime;
    public float  CubeMissStartTime;
    [Range(0f, 3f)]
    [SerializeField]
    public float fanLength;
    [SerializeField]
    [Range(0f, 180f)]
    public float fanAngle;

    public float timeFactor;

    [HideInInspector]
    public List<PowerUpFlowerWall> specialCube = new List<PowerUpFlowerWall>();
    public DynamicLight dLight;
    bool hasEffect;
    public SkeletonAnimation skAnim;
    float changeLightRadius;
    float changeRangeAngle;
    GameState lastState;
    //音频
	private AudioSource audioSource;

    // Use this for initialization
    void Start () {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,-1);
        if (skAnim.state != null) {
            skAnim.state.SetAnimation(0,"idle" ,true);
        }

        AudioInit();
        GameRoot.instance.ChangeStateEvt += StateChange;
	}

    void OnEnable()
    {
        Revert();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CheckState() {
    }

    /// <summary>
    /// 音频相关
    /// </summary>
    void AudioInit()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.powerFlowerSFX);
        audioSource.spatialBlend = 0;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Player":
                if (hasEffect == false)
                {
                    // hasEffect makes the trigger one-shot until Revert clears it.
                    hasEffect = true;
                    StartCoroutine(ControlCubeMiss());
                    StartCoroutine(ControlFan());
                    audioSource.Play();
                }
                break;
            default:
                break;
        }
    }

    IEnumerator ControlCubeMiss() {
        yield return new WaitForSeconds(CubeMissStartTime);
        int count = 0;
        if (Application.isEditor) {
            Debug.Log("count" + specialCube.Count);
        }
        // An empty list exits at once; otherwise the walls vanish in list order.
        while (count < specialCube.Count && specialCube.Count >0)
        {
            specialCube[count].CubeMiss();
            count ++;
            yield return new WaitForSeconds(CubeMissDeltaTime);
        }
    }

    IEnumerator ControlFan() {
        skAnim.state.SetAnimation(0, "dead", false);
        while (dLight.lightRadius < fanLength)
        {
            // The radius grows by 0.1 × timeFactor per frame; with timeFactor 1 and fanLength 2
            // that takes 20 frames, and the last step can pass fanLength.
            dLight.lightRadius += 0.01f * timeFactor * 10;
            yield return new WaitForEndOfFrame();
        }
        
        while (dLight.RangeAngle  < fanAngle)
        {
            // The angle grows by timeFactor per frame until it reaches fanAngle.
            dLight.RangeAngle += (10 * timeFactor) / 10;
            yield return new WaitForEndOfFrame();
        }
        skAnim.state.SetAnimation(0, "idle", true);
        // StateChange restores these recorded values; while both are zero it leaves the light
        // untouched in RunningState.
        changeLightRadius = dLight.lightRadius;
        changeRangeAngle = dLight.RangeAngle;
    }

    /// <summary>
    /// 恢复初始形态
    /// </summary>
    public void Revert() {
        dLight.lightRadius = 0;
        dLight.RangeAngle = 0;
        if (skAnim.state != null) {
            skAnim.state.SetAnimation(0, "idle", true);
        }
        hasEffect = false;
        changeLightRadius = 0f;
        changeRangeAngle = 0f;
    }

    /// <summary>
    /// 状态改变处理
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    public object StateChange(params object[] objs) {
        if (objs[0].GetType() != typeof(RunningState))
        {
            dLight.lightRadius = 0;
            dLight.RangeAngle = 0;
            
        }
        else if (changeRangeAngle !=  0 || changeLightRadius != 0)
        {
            dLight.lightRadius = changeLightRadius;
            dLight.RangeAngle = changeRangeAngle;
        }
        // DetectionValue is called on every state change, after the radius and angle have been
        // set.
        dLight.DetectionValue();
        return null;
    }
}
