using UnityEngine;

public class spinInCircles : MonoBehaviour {

    // Use this for initialization
    public float speed;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // speed is degrees per second about the local y axis.
        transform.Rotate(new Vector3(0, Time.deltaTime * speed, 0));
		
	}
}
