/*
 * Entering this character's conversation sets GameManager's qHeather flag to true.
 */
using UnityEngine;

public class Heather : ScriptableDialogue {
	public override void EnterAction () {
		GameManager.Instance.qHeather = true;
	}
}
