/*
 * Bobs the object between its start height and height above it, following a sine wave mapped into
 * 0 to 1 at rate period. A movable object eases toward its target and sinks 5 units below its
 * start when its parent is at y -0.5 or lower.
 */
using UnityEngine;

public class oceanSwell : MonoBehaviour {

    public bool movable = false;
    Vector3 startPos;
    public float period;
    public float height = 0.08f;
    // Use this for initialization
    void Start () {
        startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 target;
        // The parent is read only when movable is true, so a non-movable object needs no parent.
        if (!movable || transform.parent.position.y > -0.5f)
        {
            target = new Vector3(
            transform.position.x,
            Mathf.Lerp(startPos.y, startPos.y + height, ((Mathf.Sin(Time.time * period) / 2f) + 0.5f)),
            transform.position.z);
        }
        else
        {
            target = startPos - new Vector3(0, 5, 0);
        }

        if (movable)
        {
            transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * 2);
        }
        else
        {
            transform.position = target;
        }

	}
}
