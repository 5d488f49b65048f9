using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// A node of the townsfolk's paths, on the "Node" layer.
    /// </summary>
    public class PathNodeScript : MonoBehaviour
    {
    }
}
