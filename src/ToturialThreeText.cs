/*
 * Fades a UI Text in and holds it fully visible. After SetVanishable(true), it waits stableTime
 * seconds at full opacity, then fades out and destroys its GameObject. SetTimeVariable can change
 * the fade speed and the hold time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToturialThreeText : MonoBehaviour
{
    private Text text;
    private float dissolveSpeed = 0.7f;
    private float stableTime = 1;
    private bool isVanishing = false;
    private bool canVanish = false;

    void Start()
    {
        text = GetComponent<Text>();
        // Alpha starts at 0, so the first frames fade the text in.
        Color curColor = text.color;
        curColor.a = 0f;
        text.color = curColor;
    }

    void Update()
    {
        Color curColor = text.color;

        // Until vanishing is allowed, alpha rises and is capped at 1, so the text simply stays
        // visible however long it waits.
        if (!canVanish)
        {
            curColor.a += dissolveSpeed * Time.deltaTime;
            text.color = curColor;
            if (text.color.a >= 1)
            {
                curColor.a = 1;
                text.color = curColor;
            }
        }
        else
        {
            if(isVanishing)
            {
                curColor.a -= dissolveSpeed * Time.deltaTime;
                text.color = curColor;
                if(text.color.a <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
            else
            {
                curColor.a += dissolveSpeed * Time.deltaTime;
                text.color = curColor;
                // stableTime only counts down while alpha is capped at 1. With the defaults 0.7
                // and 1, a fade-in from 0 takes about 1.4 s, the hold lasts 1 s, and the fade-out
                // about 1.4 s.
                if (text.color.a >= 1)
                {
                    curColor.a = 1;
                    text.color = curColor;
                    stableTime -= Time.deltaTime;
                    if(stableTime < 0)
                    {
                        // Once set, the text keeps fading, and SetVanishable(false) no longer
                        // stops the object from being destroyed as long as canVanish is back to
                        // true.
                        isVanishing = true;
                    }
                }
            }
        }
    }

    public void SetVanishable(bool vanishable)
    {
        this.canVanish = vanishable;
    }

    /// <summary>
    /// Takes effect from the next Update. Calling it after the hold has begun restarts the
    /// remaining hold at the new stableTime.
    /// </summary>
    public void SetTimeVariable(float dissolveSpeed, float stableTime)
    {
        this.dissolveSpeed = dissolveSpeed;
        this.stableTime = stableTime;
    }
}
