/*
 * Paired teleport vortex that shrinks the player, moves them to the linked vortex in target_Vortex
 * and grows them back. Every 0.2 seconds DetectEnable arms this vortex only while the target's
 * height relative to the camera is within 980 units. While armed, Update spins it and tints it for
 * the current map; while disarmed it is black. A player who enters loses control, the first stay
 * tick starts ReducePlayer, and hasEffect on both vortices keeps the move from starting twice or
 * bouncing straight back.
 */
using UnityEngine;
using System.Collections;

public class PowerDownVortex : CubeCpnt
{
    /// <summary>
    /// Final scale of the shrink, as a percentage of the player's starting scale.
    /// </summary>
    [Range(0f, 100f)]
    [SerializeField]
    public float reduce;
    [SerializeField]
    [Range(0f, 0.1f)]
    public float reduceSpeed;

    public float VortexRotateSpeed;

    [HideInInspector]
    public bool hasEffect;
    [HideInInspector]
    public Transform target_Vortex;

    SpriteRenderer sr;
    Color originColor;
    AudioSource audioSource;
    BoxCollider2D boxCollider;

    public float delatHeight = 0.025f;

    bool enableTransportBool;

    // Use this for initialization
	void Awake () {
        sr = GetComponentInChildren<SpriteRenderer> ();
    }

    void Start () {
        originColor = sr.color;
        AudioInit();
        boxCollider = GetComponent<BoxCollider2D>();
        // DetectEnable starts at once and repeats every 0.2 seconds, so arming lags camera
        // movement by up to that interval.
        InvokeRepeating("DetectEnable", 0,0.2f);
    }

    void OnEnable() {
        enableTransportBool = false;
        sr.color = Color.black;
    }

    // Update is called once per frame
    void Update () {
        if (enableTransportBool)
        {
            ChangeColor();
            transform.Rotate(0, 0, VortexRotateSpeed * Time.deltaTime);
        }
    }

    void DetectEnable() {
        if (target_Vortex != null) {
            // y is the target's local height plus its parent's, minus the camera's local height;
            // for example target 300, parent 900 and camera 200 give 1000, which is outside the
            // ±980 window, so the vortex disarms and turns black.
            float y = target_Vortex.transform.localPosition.y
                + target_Vortex.transform.parent.localPosition.y
                - GameRoot.instance.mainCamera.transform.localPosition.y;
            if (y > -980 && y < 980)
            {
                enableTransportBool = true;
            }
            else {
                enableTransportBool = false;
                sr.color = Color.black;
            }
        }
    }



    void ChangeColor() {
        if (sr != null) {
            // Blue and Purple come from ColorMgr's cube palette, Default restores the sprite
            // colour captured in Start, and any other mode leaves the colour as it is.
            switch (GameRoot.instance.gameMode)
            {
                case MapType.Red:
                    sr.color = Color.red;
                    break;
                case MapType.Green:
                    sr.color = Color.green;
                    break;
                case MapType.Yellow:
                    sr.color = Color.yellow;
                    break;
                case MapType.Blue:
                    sr.color = ColorMgr.cubeColorDict[CubeColor.Blue];
                    break;
                case MapType.Purple:
                    sr.color = ColorMgr.cubeColorDict[CubeColor.Purple];
                    break;
                case MapType.Default:
                    sr.color = originColor;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 音频相关
    /// </summary>
    void AudioInit()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.powerVortexSFX);
        audioSource.spatialBlend = 0;
        audioSource.loop = false;
        audioSource.playOnAwake = false;
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (!gameObject.activeSelf) return;
        if (enableTransportBool == false) return;
        switch (other.gameObject.tag)
        {
            case "Player":
                if (hasEffect)
                {
                    return;
                }
                RoleCpnt cpnt = other.gameObject.GetComponent<RoleCpnt>();
                // Control is taken away on entry; ReducePlayer or OnTriggerExit2D gives it back.
                cpnt.SetControlable(false);
                cpnt.isInVortex = true;
                audioSource.Play();
                break;
            default:
                break;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (!gameObject.activeSelf) return;
        if (enableTransportBool == false) return;
        switch (other.gameObject.tag)
        {
            case "Player":
                // hasEffect is raised before isInVortex is checked, so only the first stay tick
                // can start the coroutine until the flag is cleared again.
                if (hasEffect == false)
                {
                    hasEffect = true;
                    if (other.GetComponent<RoleCpnt>().isInVortex)
                    {
                        StartCoroutine(ReducePlayer(other.gameObject.transform, target_Vortex));
                    }                 
                }
                break;
            default:
                break;
        }
    }

    IEnumerator ReducePlayer(Transform player,Transform target)
    {
        PowerDownVortex vortex = target.GetComponent<PowerDownVortex>();
        RoleCpnt role = player.GetComponent<RoleCpnt>();
        role.isInVortex = true;
        yield return new WaitForSeconds(0.15f);
        role.enabled = false;
        role.SetControlable(false);
        role.SetAnim("idle", true);
        // Marking the destination vortex stops the player from being captured again as they land
        // inside it.
        if (vortex != null)
        {
            vortex.hasEffect = true;
        }
        Vector3 originScale = player.localScale;
        // Example: scale (1,1,1) and reduce 50 give targetReduce (0.5,0.5,0.5) and delta 0.5; with
        // reduceSpeed 0.05 each frame removes 0.025, so the loop runs about 20 frames.
        Vector3 targetReduce = player.localScale * (reduce / 100);
        Vector3 delta = player.localScale - targetReduce;
        while (player.localScale.sqrMagnitude > targetReduce.sqrMagnitude)
        {
            //越缩小上浮问题出现的越明显
            Vector3 temp = player.transform.position;
            temp.y += delatHeight * (1 -reduceSpeed);
            player.transform.position = temp;
            player.localScale -= delta * reduceSpeed;
            yield return new WaitForEndOfFrame();
        }
        // The player lands at the target vortex, ConstValue.positionDelta below its centre.
        player.position = new Vector3(target.position.x, target.position.y - ConstValue.positionDelta);
        // delta is recomputed from the scale actually reached, which can be one step below
        // targetReduce.
        delta = originScale - player.localScale;
        while (player.localScale.sqrMagnitude < originScale.sqrMagnitude)
        {
            Vector3 temp = player.transform.position;
            temp.y += delatHeight * (1 - reduceSpeed);
            player.transform.position = temp;
            player.localScale += delta * reduceSpeed;
            yield return new WaitForEndOfFrame();
        }
        // Snaps to the exact starting scale, because the last growth step can overshoot it.
        player.localScale = originScale;
        hasEffect = false;
        role.enabled = true;
        role.SetControlable(true);
        role.SetAnim("move", true);
        role.isInVortex = false;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!gameObject.activeSelf) return;
        if (other.tag == "Player")
        {
            RoleCpnt roleScript = other.gameObject.GetComponent<RoleCpnt>();
            roleScript.SetControlable(true);
            // Leaving clears this vortex's hasEffect and the player's isInVortex, so the player
            // can be captured again.
            hasEffect = false;
            roleScript.isInVortex = false;
        }
    }
}
