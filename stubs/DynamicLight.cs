// Stand-in for the 2D DynamicLight component that src/PowerUpFlowerLight.cs drives; own code,
// called members only. It draws nothing: it keeps the radius and fan angle it is given.
using UnityEngine;

public class DynamicLight : MonoBehaviour {
    /// <summary>Reach of the light in world units.</summary>
    public float lightRadius;

    /// <summary>Opening of the light's fan in degrees.</summary>
    public float RangeAngle;

    /// <summary>
    /// Asks the light to pick up changed values. The real light rebuilds its mesh here; the
    /// stand-in has nothing to rebuild and leaves lightRadius and RangeAngle as they are.
    /// </summary>
    public void DetectionValue () {
    }
}
