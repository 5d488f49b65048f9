/*
 * Every frame, turns this object so it faces the target transform.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

    public Transform target;

    void Update () {
 
        transform.LookAt(target);
    }
}
