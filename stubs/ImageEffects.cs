// Stand-in for the Standard Assets image effects: render effects, so fields only.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour { public int iterations = 3; }
	public class ColorOverlay : MonoBehaviour { public bool transition; }
}
