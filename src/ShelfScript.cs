/*
 * A component that holds a single public flag, chosed, and no behaviour.
 */
using UnityEngine;

/// <summary>
/// Town adds this to its shelf2 object, with chosed left false.
/// </summary>
public class ShelfScript : MonoBehaviour {
	public bool chosed;
}
