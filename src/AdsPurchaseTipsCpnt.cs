/*
 * Fades a UI Text in from transparent, holds it at full opacity, then fades it out and deactivates
 * its GameObject. Re-enabling the object restarts the cycle from zero alpha.
 */
using UnityEngine;
using UnityEngine.UI;


public class AdsPurchaseTipsCpnt : MonoBehaviour
{
    private float existTimer;
    private Text text;
    private float existTime = 0.3f;
    private float dissolveSpeed = 2f;
    private bool isVanishing = false;


    void OnEnable()
    {
        if(text == null)
        {
            text = this.GetComponent<Text>();
        }        

        existTimer = existTime;
        Color curColor = text.color;
        curColor.a = 0;
        text.color = curColor;
        isVanishing = false;
    }

    void Update()
    {
        Color curColor = text.color;
        if (isVanishing)
        {
            curColor.a -= dissolveSpeed * Time.deltaTime;
            text.color = curColor;
            if (text.color.a <= 0)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            curColor.a += dissolveSpeed * Time.deltaTime;
            text.color = curColor;
            // existTimer only counts down once alpha reaches 1. With dissolveSpeed 2 and existTime
            // 0.3, the text takes about 0.5 s to appear, stays 0.3 s, then takes 0.5 s to vanish.
            if (text.color.a >= 1)
            {
                existTimer -= Time.deltaTime;
                if (existTimer < 0)
                {
                    isVanishing = true;
                }
            }
        }
    }
}
