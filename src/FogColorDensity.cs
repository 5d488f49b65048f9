/*
 * Stores a storm fog density curve and three colour gradients, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class FogColorDensity : MonoBehaviour
{

    public AnimationCurve stormFogDensity;
    public Gradient stormAmbientLight;
    public Gradient stormFogColor;
    public Gradient moonColor;
}
