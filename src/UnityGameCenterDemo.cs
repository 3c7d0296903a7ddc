/*
 * Declares an empty MonoBehaviour with no fields or behavior.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class UnityGameCenterDemo : MonoBehaviour
{


}
