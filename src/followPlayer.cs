using UnityEngine;

public class followPlayer : MonoBehaviour
{
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        // Tracks the target's x and z and keeps its own height.
        this.transform.position = new Vector3(target.position.x, this.transform.position.y, target.position.z);
    }
}
