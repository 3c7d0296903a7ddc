/*
 * Turns the object about its z axis by rotateSpeed degrees on each physics step.
 */
using UnityEngine;


public class ImageRotate : MonoBehaviour
{
    [SerializeField]
    private float rotateSpeed = 1f;

    void FixedUpdate()
    {
        transform.Rotate(Vector3.forward, rotateSpeed);
    }
}
