/*
 * Drives a player character in 2D. Each frame it turns input into a velocity, checks for walls
 * with pairs of raycasts against layer 9, keeps a fog mask texture aligned with the character, and
 * advances its RoleState. Physics steps move the character and clamp it vertically to a band
 * around the camera. Start reads speeds from GameRoot's testData and subscribes ChangeMode to
 * ChangeModeEvt, so a map mode change swaps speeds and ray offsets. isLeft mirrors horizontal
 * input and picks which mask texture property is driven, and KeyNum counts keys and shows or hides
 * the key object.
 */
using UnityEngine;
using System;

public class RoleCpnt : MonoBehaviour
{
	/// <summary>
	/// Velocity in world units per second, applied in FixedUpdate. The input code sets one axis to
	/// ±moveSpeed and the other to zero.
	/// </summary>
	public float curSpeedX = 0.0f;
	public float curSpeedY = 0.0f;
    public SkeletonAnimation skAnim;
	public GameObject particle;
    public RoleState curState;
    [HideInInspector]
    public float moveSpeed;
    [HideInInspector]
    public float animSpeed;
    [HideInInspector]
    public float perfectTurnTimer = 0.0f;
    [HideInInspector]
    public bool isDead = false;
    
    [SerializeField]
    GameObject key;

    public bool isInVortex = false;
    public RayDeterminOnRole rayDetect;

    public AudioSource audioSource;

    private Vector2 originTouchPos;
	/// <summary>
	/// The last name passed to SetAnim. It starts null, so the first call always plays.
	/// </summary>
	private string curAnimName;
    /// <summary>
    /// Material of GameRoot's fog renderer. Renderer.material gives that renderer its own instance,
    /// so offsets set here leave the shared asset unchanged.
    /// </summary>
    private Material mask;
    /// <summary>
    /// The texture property whose offset MaskMove writes: _MaskMain when isLeft, otherwise
    /// _MaskOff.
    /// </summary>
    private string maskName;
    private bool isMoving = false;
    private int keyNum = 0;
    /// <summary>
    /// True from Swap until SwapAnim has grown the x scale back to ScaleX. FixedUpdate skips
    /// movement while it is set.
    /// </summary>
    private bool isSwaping = false;
    private bool isInLaser = false;
    private float ScaleX = 0f;

    public bool isLeft = true;
	public InputDirection lastMoveDirection = InputDirection.center;
    public bool isControlable = true;
	/// <summary>
	/// 0.001953 is about 1/512, so 512 units of movement shift the mask offset by about one whole
	/// unit.
	/// </summary>
	private float maskOffsetRateX = 0.001953f;
	private float maskOffsetRateY = 0.001953f;

    private float transDeltaX = 20;
    private float transDeltaY = 20;

    void Start()
    {
        // If GameRoot.instance is missing, mask stays null and MaskMove does nothing. The lines
        // below still read GameRoot.instance, so it must exist before Start runs.
        if (GameRoot.instance != null)
        {
            mask = GameRoot.instance.fog.GetComponent<Renderer>().material;
		}
        maskName = isLeft ? "_MaskMain" : "_MaskOff";
        // ChangeMode runs only on later mode changes. That is why the starting speeds are taken
        // from the Default values here, whatever the current mode is.
        GameRoot.instance.ChangeModeEvt += ChangeMode;
        moveSpeed = GameRoot.instance.testData.roleDefaultSpeed;
        animSpeed = GameRoot.instance.testData.roleDefaultAnimSpeed;
        perfectTurnTimer = GameRoot.instance.testData.perfectTurnIntervalTime;
        key.SetActive(false);

        // SwapAnim adds 10 to the x scale each frame, so a swap from 0 reaches 102 on the 11th
        // frame (100, then 110 clamped to 102).
        ScaleX = 102f;
        // Audio is set up before the first state is built, because input handling plays the
        // blocked sound through audioSource.
        AudioInit();
		// Update calls curState.OnUpdate every frame, so curState must be assigned here before the
		// first Update.
		curState = new RoleIdle(this, curState);
    }

    private void OnEnable()
    {
        // Each time the role is enabled, control is restored and the ray detector object is
        // hidden.
        isControlable = true;
        rayDetect.gameObject.SetActive(false);
        
    }

    void Update()
    {
        if (isControlable)
        {
            // Input is read before curState.OnUpdate, so the state sees this frame's velocity and
            // input direction.
            InputControl();
        }
        perfectTurnTimer -= Time.deltaTime;
        MaskMove();
        // SwapAnim runs every frame, not only during a swap. When no swap is running, it also
        // pulls any smaller x scale back up to ScaleX.
        SwapAnim();
		curState.OnUpdate();
    }

	void FixedUpdate()
  	{
        // Movement pauses while the swap scale animation runs, but the vertical clamp below still
        // applies.
        if(!isSwaping)
            transform.Translate(new Vector2(curSpeedX, curSpeedY) * Time.fixedDeltaTime, Space.World);
      
    	// Keeps the role between 2048 below and 922 above the camera's local y. For example, with
    	// the camera at 5000 the role stays in 2952..5922. That leaves room for DetectDeath's 1150
    	// threshold.
    	float bottomY = Camera.main.transform.localPosition.y - 2048f;
    	float topY = Camera.main.transform.localPosition.y + 922f;
    	Vector3 roleLocalPos = transform.localPosition;

        roleLocalPos.y = Mathf.Clamp(transform.localPosition.y, bottomY, topY);
    	transform.localPosition = roleLocalPos;
	}

    /// <summary>
    /// Plain flag setter, paired with IfInLaser.
    /// </summary>
    public void SetInLaser(bool isInLaser)
    {
        this.isInLaser = isInLaser;
    }

    public bool IfInLaser()
    {
        return isInLaser;
    }

    /// <summary>
    /// Collapses the x scale to 0 and stops movement. SwapAnim then regrows the scale over the
    /// following frames.
    /// </summary>
    public void Swap()
    {
        isSwaping = true;
        transform.localScale = new Vector2(0, transform.localScale.y);
    }

    private void SwapAnim()
    {
        transform.localScale = new Vector3(transform.localScale.x + 10f, transform.localScale.y);

        if (transform.localScale.x > ScaleX)
        {
            transform.localScale = new Vector3(ScaleX, transform.localScale.y);
            isSwaping = false;
        }
    }

    public void SetControlable(bool isControlable)
    {
        this.isControlable = isControlable;
    }

    /// <summary>
    /// substitute true replaces the count; false adds number, which may be negative to spend keys.
    /// For example, 1 plus -3 gives -2, which is clamped to 0 and hides the key object.
    /// </summary>
    public void KeyNum(int number, bool substitute = false)
    {
        if (substitute)
        {
            keyNum = number;
        }
        else
        {
            keyNum += number;
        }

        if (keyNum < 0)
        {
            keyNum = 0;
        }

        if (keyNum > 0)
        {
            key.SetActive(true);
        }
        else
        {
            key.SetActive(false);
        }
    }

    public int KeyNum()
    {
        return keyNum;
    }

    /// <summary>
    /// Starts an animation on track 0 only when the name changes, so calling this every frame with
    /// the same name does not restart the clip.
    /// </summary>
    public void SetAnim(string stateName, bool loop)
	{
		if (curAnimName != stateName) {
			skAnim.state.SetAnimation(0,stateName,loop);
			curAnimName = stateName;
		}
	}

    private void ChangeMode()
    {
        // Each coloured map takes its own move and animation speeds from testData and writes ray
        // offsets into the shared ConstValue values read by DetectSurroundWall and OnDrawGizmos.
        // Only Blue sets wider and taller offsets. Initial and unlisted modes change nothing.
        switch (GameRoot.instance.gameMode)
        {
            case MapType.Default:
                moveSpeed = GameRoot.instance.testData.roleDefaultSpeed;
                animSpeed = GameRoot.instance.testData.roleDefaultAnimSpeed;
                ConstValue.rayDeltaXLeft = 0.205f;
                ConstValue.rayDeltaXRight = 0.205f;
                ConstValue.rayDeltaYUp = 0.51f;
                ConstValue.rayDeltaYDown = 0.07f;
                break;
            case MapType.Red:
                moveSpeed = GameRoot.instance.testData.roleRedSpeed;
                animSpeed = GameRoot.instance.testData.roleRedAnimSpeed;
                ConstValue.rayDeltaXLeft = 0.205f;
                ConstValue.rayDeltaXRight = 0.205f;
                ConstValue.rayDeltaYUp = 0.51f;
                ConstValue.rayDeltaYDown = 0.07f;
                break;
            case MapType.Green:
                moveSpeed = GameRoot.instance.testData.roleGreenSpeed;
                animSpeed = GameRoot.instance.testData.roleGreenAnimSpeed;
                ConstValue.rayDeltaXLeft = 0.205f;
                ConstValue.rayDeltaXRight = 0.205f;
                ConstValue.rayDeltaYUp = 0.51f;
                ConstValue.rayDeltaYDown = 0.07f;
                break;
            case MapType.Yellow:
                moveSpeed = GameRoot.instance.testData.roleYellowSpeed;
                animSpeed = GameRoot.instance.testData.roleYellowAnimSpeed;
                ConstValue.rayDeltaXLeft = 0.205f;
                ConstValue.rayDeltaXRight = 0.205f;
                ConstValue.rayDeltaYUp = 0.51f;
                ConstValue.rayDeltaYDown = 0.07f;
                break;
            case MapType.Blue:
                moveSpeed = GameRoot.instance.testData.roleBlueSpeed;
                animSpeed = GameRoot.instance.testData.roleBlueAnimSpeed;
                ConstValue.rayDeltaXLeft = 0.220f;
                ConstValue.rayDeltaXRight = 0.220f;
                ConstValue.rayDeltaYUp = 0.523f;
                ConstValue.rayDeltaYDown = 0.06f;
                break;
            case MapType.Purple:
                moveSpeed = GameRoot.instance.testData.rolePurpleSpeed;
                animSpeed = GameRoot.instance.testData.rolePurpleAnimSpeed;
                ConstValue.rayDeltaXLeft = 0.205f;
                ConstValue.rayDeltaXRight = 0.205f;
                ConstValue.rayDeltaYUp = 0.51f;
                ConstValue.rayDeltaYDown = 0.07f;
                break;
            case MapType.Initial:
                break;
            default:
                break;
        }
    }

    private void DetectDeath()
    {
        Vector3 roleLocalPos = this.transform.localPosition;
        float roleY = roleLocalPos.y;

        Vector3 cameraPos = Camera.main.transform.localPosition;
        // Dropping more than 1150 units below the camera's y switches the game to Revive and hides
        // the role. The clamp in FixedUpdate allows up to 2048 below, so this point can be
        // reached.
        if (roleY < cameraPos.y - 1150f)
        {
            GameRoot.instance.curState.OnSwitch(GameStatus.Revive);
            this.gameObject.SetActive(false);

            // The distance and the living time are turned into strings for Death.
            String meters = GameRoot.instance.testData.meters.ToString();
            String time = GameRoot.instance.lastLivingTime.ToString();

            Death(meters, time);

        	if (!GameRoot.instance.AdSwitch)
        		return;

        	if (!GameRoot.instance.testData.purchaseAD)
        	{
        		// The counter increases only when ads are switched on and not purchased. The
        		// post-increment test is true at counter values 4, 9, 14…, which is every fifth
        		// such death.
        		if (GameRoot.instance.testData.playedNumForAds++ % 5 == 4)
        		{
                }
        	}
        }
    }

    public void Death(String meters, String time)
    {
    }

    //Excute input, change data
    private void InputControl()
    {
        // No input is read while isDead. iphone and android both use InputAndroid, and windows
        // reads nothing.
        if(!isDead)
        {
	        switch(GameRoot.instance.platform)
	        {
	            case PlatForm.editor:
	                InputEditor();
	                break;
	            case PlatForm.windows:
                    break;
	            case PlatForm.iphone:
	                InputAndroid();
	                break;
	            case PlatForm.android:
	                InputAndroid();
	                break;
	            default:
	                break;
	        }
        }
    }

    private void InputIphone()
    {
        // Sets velocity straight from GameRoot.instance.inputDirection without any wall check.
        // isLeft flips the sign of horizontal speed.
        switch (GameRoot.instance.inputDirection)
        {
            case InputDirection.up:
                curSpeedY = moveSpeed;
                curSpeedX = 0f;
                break;

            case InputDirection.down:
                curSpeedY = -moveSpeed;
                curSpeedX = 0f;
                break;

            case InputDirection.left:
                curSpeedX = isLeft ? -moveSpeed : moveSpeed;
                curSpeedY = 0f;
                break;

            case InputDirection.right:
                curSpeedX = isLeft ? moveSpeed : -moveSpeed;
                curSpeedY = 0f;
                break;

            case InputDirection.center:
                break;

            default:
                break;
        }
    }

    private void InputAndroid()
    {
        switch (GameRoot.instance.inputDirection)
        {
            case InputDirection.up:
                // Velocity changes only when no wall lies that way. The blocked sound then plays
                // only if the role is still standing. For example, moving right and pressing up
                // into a wall keeps curSpeedX = moveSpeed and makes no sound.
                if (DetectSurroundWall(Vector3.up))
                {

                    curSpeedY = moveSpeed;
                    curSpeedX = 0f;
                }
                if (curSpeedX == 0 && curSpeedY == 0)
                {
                    if(!DetectSurroundWall(Vector3.up))
                    {
                        this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                        this.audioSource.Play();
                    }
                }
                break;

            case InputDirection.down:
                if (DetectSurroundWall(Vector3.down))
                {
                    curSpeedY = -moveSpeed;
                    curSpeedX = 0;
                }
                
                if (curSpeedX == 0 && curSpeedY == 0)
                {
                    if(!DetectSurroundWall(Vector3.down))
                    {
                        this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                        this.audioSource.Play();
                    }
                }
                break;

            case InputDirection.left:
                // For the mirrored role (isLeft false), left input checks toward world right and
                // moves that way.
                if(DetectSurroundWall(isLeft ? Vector3.left:Vector3.right))
                {                    
                    curSpeedX = isLeft ? -moveSpeed : moveSpeed;
                    curSpeedY = 0f;
                }

                if (curSpeedX == 0 && curSpeedY == 0)
                {
                    if(!DetectSurroundWall(isLeft ? Vector3.left : Vector3.right))
                    {
                        this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                        this.audioSource.Play();
                    }
                }
                break;

            case InputDirection.right:
                if (DetectSurroundWall(isLeft ? Vector3.right : Vector3.left))
                {
                    curSpeedX = isLeft ? moveSpeed : -moveSpeed;
                    curSpeedY = 0f;
                }

                if (curSpeedX == 0 && curSpeedY == 0)
                {
                    if(!DetectSurroundWall(isLeft ? Vector3.right : Vector3.left))
                    {
                        this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                        this.audioSource.Play();
                    }
                }
                break;

            case InputDirection.center:
                break;

            default:
                break;
        }
    }

    //Input from kyeboard
    //Wall detect
    private void InputEditor()
    {
        // The D/A and W/S checks are separate chains, so holding D and W in one frame applies D
        // and then W, and W wins. Each sound check runs before the move, so the sound plays only
        // when the role is standing and blocked. Unlike InputAndroid, this writes the chosen
        // direction back to GameRoot.
        if (Input.GetKey(KeyCode.D))
        {
            if (curSpeedX == 0 && curSpeedY == 0)
            {
                if (!DetectSurroundWall(isLeft ? Vector3.right : Vector3.left))
                {
                    this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                    this.audioSource.Play();
                }
            }

            if (DetectSurroundWall(isLeft ? Vector3.right : Vector3.left))
            {
                curSpeedX = isLeft ? moveSpeed : -moveSpeed;
                curSpeedY = 0f;

                GameRoot.instance.inputDirection = InputDirection.right;
            }
        }
        else if (Input.GetKey(KeyCode.A))
        {
            if (curSpeedX == 0 && curSpeedY == 0)
            {
                if (!DetectSurroundWall(isLeft ? Vector3.left : Vector3.right))
                {
                    this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                    this.audioSource.Play();
                }
            }

            if (DetectSurroundWall(isLeft ? Vector3.left : Vector3.right))
            {
                curSpeedX = isLeft ? -moveSpeed : moveSpeed;
                curSpeedY = 0f;

                GameRoot.instance.inputDirection = InputDirection.left;
            }
        }

        if (Input.GetKey(KeyCode.W))
        {
            if (curSpeedX == 0 && curSpeedY == 0)
            {
                if(!DetectSurroundWall(Vector3.up))
                {
                    this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                    this.audioSource.Play();
                }
            }

            if (DetectSurroundWall(Vector3.up))
            {
                curSpeedY = moveSpeed;
                curSpeedX = 0f;

                GameRoot.instance.inputDirection = InputDirection.up;
            }
        }
        else if (Input.GetKey(KeyCode.S))
        {
            if (curSpeedX == 0 && curSpeedY == 0)
            {
                if(!DetectSurroundWall(Vector3.down))
                {
                    this.audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
                    this.audioSource.Play();
                }
            }

            if (DetectSurroundWall(Vector3.down))
            {
                curSpeedY = -moveSpeed;
                curSpeedX = 0;

                GameRoot.instance.inputDirection = InputDirection.down;
            }
        }

        // When the role is not moving, the direction resets to center. This also runs when no key
        // is held.
        if(curSpeedX == 0f && curSpeedY == 0f)
            GameRoot.instance.inputDirection = InputDirection.center;
    }

    private bool DetectSurroundWall(Vector3 direction)
    {
        // Casts two parallel rays of ConstValue.rayRedLength against layer 9 only (mask 1 << 9 =
        // 512). Up and down cast from points shifted left and right by rayDeltaX; left and right
        // cast from heights rayDeltaYUp and rayDeltaYDown. Any other direction leaves both origins
        // at (0,0).
        Vector3 leftPosition = Vector3.zero;
        Vector3 rightPosition = Vector3.zero;

        if (direction == Vector3.up)
        {
            leftPosition = new Vector3(transform.position.x - ConstValue.rayDeltaXLeft, transform.position.y + ConstValue.positionDelta);
            rightPosition = new Vector3(transform.position.x + ConstValue.rayDeltaXRight, transform.position.y + ConstValue.positionDelta);
        }
        else if (direction == Vector3.down)
        {
            leftPosition = new Vector3(transform.position.x - ConstValue.rayDeltaXLeft, transform.position.y + ConstValue.positionDelta);
            rightPosition = new Vector3(transform.position.x + ConstValue.rayDeltaXRight, transform.position.y + ConstValue.positionDelta);
        }
        else if (direction == Vector3.left)
        {
            leftPosition = new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYUp);
            rightPosition = new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYDown);
        }
        else if (direction == Vector3.right)
        {
            leftPosition = new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYUp);
            rightPosition = new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYDown);
        }

        RaycastHit2D hitLeftPosition = Physics2D.Raycast(leftPosition, direction, ConstValue.rayRedLength, 1 << 9);
        RaycastHit2D hitRightPosition = Physics2D.Raycast(rightPosition, direction, ConstValue.rayRedLength, 1 << 9);

        // Returns true only when both rays miss, meaning the way is open. A hit on either side
        // counts as blocked.
        if (hitLeftPosition.collider == null && hitRightPosition.collider == null)
        {
            return true;
        }

        return false;
    }

    private void MaskMove()
    {
        if (mask != null)
        {
            // Offset x = -rate·x - 1 and y = -rate·(y - cameraY) - 1.65. For example, a role at x
            // 512 and 512 above the camera gives about (-2, -2.65). Using y relative to the camera
            // ties the mask to screen height rather than world height.
            float offsetX = (-maskOffsetRateX) * transform.localPosition.x - 1f;
            float offsetY = (-maskOffsetRateY) * (transform.localPosition.y - Camera.main.transform.localPosition.y) - 1.65f;

            mask.SetTextureOffset(maskName, new Vector2(offsetX, offsetY));
        }
    }

    private void AudioInit()
    {
        // Adds a new AudioSource in Start with the blocked sound preloaded, non-looping and fully
        // 2D (spatialBlend 0). This replaces any audioSource reference assigned in the Inspector.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = AudioMgr.GetAudioClip(AudioCategory.roleBlockedSFX);
        audioSource.loop = false;
        audioSource.spatialBlend = 0f;
    }

    private void ParticleCtl()
    {
        // Shows the particle object and rotates it about x or y to face the input direction,
        // mirroring left and right when isLeft is false. Center hides it.
        switch(GameRoot.instance.inputDirection)
        {
            case InputDirection.up:
                particle.SetActive(true);
                particle.transform.localEulerAngles = new Vector3(90, 0, 0);
                break;
            case InputDirection.down:
                particle.SetActive(true);
                particle.transform.localEulerAngles = new Vector3(-90, 0, 0);
                break;
            case InputDirection.left:
                particle.SetActive(true);
                particle.transform.localEulerAngles = new Vector3(0, isLeft ? 90 : -90, 0);
                break;
            case InputDirection.right:
                particle.SetActive(true);
                particle.transform.localEulerAngles = new Vector3(0, isLeft ? -90 : 90, 0);
                break;
            case InputDirection.center:
                particle.SetActive(false);
                break;
            default:
                break;
        }
    }

	void OnDrawGizmos()
    {
		// The red rays match DetectSurroundWall's casts, with up and down sharing one origin pair.
		// The green set uses other ConstValue offsets and is lengthened by rayGreenAmend upward
		// and shortened by it in the other three directions.
		Gizmos.color = Color.red;

        Gizmos.DrawRay(new Vector3(transform.position.x - ConstValue.rayDeltaXLeft, transform.position.y + ConstValue.positionDelta), Vector2.up * ConstValue.rayRedLength);
        Gizmos.DrawRay(new Vector3(transform.position.x + ConstValue.rayDeltaXRight, transform.position.y + ConstValue.positionDelta), Vector2.up * ConstValue.rayRedLength);
        Gizmos.DrawRay(new Vector3(transform.position.x - ConstValue.rayDeltaXLeft, transform.position.y + ConstValue.positionDelta), Vector2.down * ConstValue.rayRedLength);
        Gizmos.DrawRay(new Vector3(transform.position.x + ConstValue.rayDeltaXRight, transform.position.y + ConstValue.positionDelta), Vector2.down * ConstValue.rayRedLength);
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYUp), Vector2.left * ConstValue.rayRedLength);
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYDown), Vector2.left * ConstValue.rayRedLength);
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYUp), Vector2.right * ConstValue.rayRedLength);
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + ConstValue.rayDeltaYDown), Vector2.right * ConstValue.rayRedLength);

        Gizmos.color = Color.green;
        Gizmos.DrawRay(new Vector3(transform.position.x - ConstValue.positionDeltaDistanceBetween, transform.position.y + ConstValue.positionDelta), Vector2.up * (ConstValue.rayGreenLength + ConstValue.rayGreenAmend));
        Gizmos.DrawRay(new Vector3(transform.position.x + ConstValue.positionDeltaDistanceBetween, transform.position.y + ConstValue.positionDelta), Vector2.up * (ConstValue.rayGreenLength + ConstValue.rayGreenAmend));
        Gizmos.DrawRay(new Vector3(transform.position.x - ConstValue.positionDeltaDistanceBetween, transform.position.y + ConstValue.positionDelta), Vector2.down * (ConstValue.rayGreenLength - ConstValue.rayGreenAmend));
        Gizmos.DrawRay(new Vector3(transform.position.x + ConstValue.positionDeltaDistanceBetween, transform.position.y + ConstValue.positionDelta), Vector2.down * (ConstValue.rayGreenLength - ConstValue.rayGreenAmend));
        Gizmos.DrawRay(new Vector3(transform.position.x , transform.position.y + ConstValue.positionDelta + ConstValue.positionDeltaDistanceBetween), Vector2.left * (ConstValue.rayGreenLength - ConstValue.rayGreenAmend));
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + ConstValue.positionDelta - ConstValue.positionDeltaDistanceBetween), Vector2.left * (ConstValue.rayGreenLength - ConstValue.rayGreenAmend));
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + ConstValue.positionDelta + ConstValue.positionDeltaDistanceBetween), Vector2.right * (ConstValue.rayGreenLength - ConstValue.rayGreenAmend));
        Gizmos.DrawRay(new Vector3(transform.position.x, transform.position.y + ConstValue.positionDelta - ConstValue.positionDeltaDistanceBetween), Vector2.right * (ConstValue.rayGreenLength - ConstValue.rayGreenAmend));
    }

}
