/*
 * Runs in edit mode and draws a debug line from the node to its parent, turning brighter
 * red-magenta as (distance / 14) squared grows.
 */
using UnityEngine;
[ExecuteInEditMode]
public class PathNodeEditorPreview : MonoBehaviour {
	Color col;
	
	void Update () {
		if (transform.parent == null) {
			return;
		}
		float value = Vector3.Distance(transform.position, transform.parent.position);
		value /= 14;
		col = new Color(value * value, value * value * 0.2f, value * value * 0.8f);
		if (transform.parent != null) {
			Debug.DrawLine (transform.position, transform.parent.position, col);
		}
	}
}
