/*
 * Rocks the object back and forth about its z axis at 60 degrees per second, turning round past
 * roughly +20 and -20 degrees.
 */
using UnityEngine;


public class BtnRateRotateCpnt : MonoBehaviour
{
    private float rotateSpeed = 60f;
    private bool rotateToLeft = true;

    void Update()
    {
        if (rotateToLeft)
        {
            Vector3 curRotation = transform.localEulerAngles;
            curRotation.z += rotateSpeed * Time.deltaTime;
            transform.localEulerAngles = curRotation;
        }
        else
        {
            Vector3 curRotation = transform.localEulerAngles;
            curRotation.z -= rotateSpeed * Time.deltaTime;
            transform.localEulerAngles = curRotation;
        }

        // localEulerAngles.z reads back in 0–360, so -20 degrees shows as 340. The split at 180
        // separates a positive tilt above 20 from a negative one below 340.
        if (transform.localEulerAngles.z > 20 && transform.localEulerAngles.z < 180)
        {
            rotateToLeft = false;
        }
        else if(transform.localEulerAngles.z < 340 && transform.localEulerAngles.z > 180)
        {
            rotateToLeft = true;
        }
    }
}
