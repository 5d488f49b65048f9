/*
 * Entering this character's conversation sets GameManager's qAata flag to true.
 */
using UnityEngine;

public class Aata : ScriptableDialogue {
	public override void EnterAction () {
		GameManager.Instance.qAata = true;
	}
}
