/*
 * Scrolls the camera upward at a per-mode speed from testData, turns its height into the meters
 * counter and keeps the fog aligned with it. ChangeMode, subscribed to GameRoot's mode event in
 * Start, picks the speed; StopMove sets it to zero and StartMove restores it. After SetRevivePos
 * and BeginReviveMove, LateUpdate lifts the camera toward the target height before the regular
 * scroll is applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraCpnt : MonoBehaviour
{
    public Text text;

    public float f_UpdateInterval = 0.1f;

    #region *** private ***
    private float f_LastInterval;
    private int i_Frames;
    private float f_Fps;

    private float moveSpeed;
    #endregion

    [SerializeField]
    private float reviveMoveSpeed = 10f;
    private bool reviveMoveBool;
    private Vector3 revivePos;

    void Start()
    {
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;
        GameRoot.instance.ChangeModeEvt += ChangeMode;
        // The menu speed applies until a mode change or StartMove picks a mode speed.
        moveSpeed = GameRoot.instance.testData.cameraMenuSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateMeters();

        if (GameRoot.instance.fog) {
            GameRoot.instance.fog.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }
    }

    void LateUpdate()
    {
        ReviveMove();
        // Local-space move of moveSpeed units per second, added on top of any revive lift.
        transform.Translate(0, moveSpeed * Time.deltaTime, 0);
    }

    public void SetRevivePos(Vector3 pos)
    {
        revivePos = pos;
    }

    public void BeginReviveMove()
    {
        reviveMoveBool = true;
    }

    public void StopReviveMove()
    {
        reviveMoveBool = false;
    }

    void ReviveMove()
    {
        if (reviveMoveBool)
        {
            // Only a strictly higher position ends the move; reaching the target exactly leaves
            // the flag set until the scroll carries the camera past it.
            if (transform.position.y > revivePos.y)
            {
                reviveMoveBool = false;
            }
            else
            {
                Vector3 temp = transform.position;
                // With reviveMoveSpeed 10 and a 0.02 s frame the camera gains at most 0.2 units
                // here, and never overshoots revivePos.y.
                temp.y = Mathf.MoveTowards(temp.y, revivePos.y, reviveMoveSpeed * Time.deltaTime);
                transform.position = temp;
            }
        }
    }

    void UpdateMeters()
    {
        // The cast truncates toward zero: y 47 gives 3 meters, and y -7 gives 0.
        GameRoot.instance.testData.meters = (int)(transform.localPosition.y / 15);
    }

    #region camera move
    public void StopMove()
    {
        moveSpeed = 0;
    }

    public void StartMove()
    {
        ChangeMode();
    }
    #endregion

    private void ShowFrame()
    {
        i_Frames++;

        // Real time ignores timeScale; 6 frames over 0.1 s yields 60 FPS.
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
        }

        text.text = "FPS:" + f_Fps.ToString("f2");
    }

    void ChangeMode()
    {
        switch (GameRoot.instance.gameMode)
        {
            case MapType.Default:
                moveSpeed = GameRoot.instance.testData.cameraDefaultSpeed;
                break;
            case MapType.Red:
                moveSpeed = GameRoot.instance.testData.cameraRedSpeed;
                break;
            case MapType.Green:
                moveSpeed = GameRoot.instance.testData.cameraGreenSpeed;
                break;
            case MapType.Yellow:
                moveSpeed = GameRoot.instance.testData.cameraYellowSpeed;
                break;
            case MapType.Blue:
                moveSpeed = GameRoot.instance.testData.cameraBlueSpeed;
                break;
            case MapType.Purple:
                moveSpeed = GameRoot.instance.testData.cameraPurpleSpeed;
                break;
            default:
                break;
        }
    }
}
