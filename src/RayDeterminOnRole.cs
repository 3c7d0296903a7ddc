/*
 * Every frame, casts a short 2D ray from each child along that child's up direction against layer
 * 9 and records the hits in RayResult. The Determin methods read four consecutive slots for each
 * side (up 0–3, right 4–7, down 8–11, left 12–15) and turn the hit pattern into a code from 0 to
 * 3.
 */
using UnityEngine;

public class RayDeterminOnRole : MonoBehaviour {
    public bool[] RayResult;
    #region ---- MONO
    void Start() {
        // There are sixteen slots, so the object can have at most sixteen ray children. Slots with
        // no matching child stay false.
        RayResult = new bool[16];
    }
    // Update is called once per frame
    void Update() {
        RayDetermin();
    }
    #endregion
    #region ---- PROTECTED
    void RayDetermin() {
        for (int i = 0; i < transform.childCount; i++) {
            Transform ray = transform.GetChild(i);

            // 1 << 9 is a mask for layer 9 only, and 0.1 is the ray length in world units.
            RaycastHit2D hit = Physics2D.Raycast(ray.transform.position, ray.transform.up, 0.1f, 1 << 9);

            if (hit.collider != null) {
                RayResult[i] = true;
            }
            else {
                RayResult[i] = false;
            }

            Debug.DrawRay(ray.transform.position, ray.transform.up, Color.white);
        }
    }
    #endregion
    #region ---- PUBLIC
    public int DeterminUp() {
        return Determin(0);
    }
    public int DeterminRight() {
        return Determin(4);
    }
    public int DeterminDown() {
        return Determin(8);
    }
    public int DeterminLeft() {
        return Determin(12);
    }
    /// <summary>
    /// Returns 0 when there are no hits, 1 when only the first ray hits, and 2 when only the fourth
    /// hits. Any other pattern gives 3, for example only the second ray, or both the first and the
    /// fourth.
    /// </summary>
    private int Determin(int start) {
        if (!RayResult[start] && !RayResult[start + 1] && !RayResult[start + 2] && !RayResult[start + 3]) {
            return 0;
        }
        else if (RayResult[start] && !RayResult[start + 1] && !RayResult[start + 2] && !RayResult[start + 3]) {
            return 1;
        }
        else if (!RayResult[start] && !RayResult[start + 1] && !RayResult[start + 2] && RayResult[start + 3]) {
            return 2;
        }
        else {
            return 3;
        }
    }
    #endregion
}
