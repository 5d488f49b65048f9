/*
 * Each leave adds 5 to 14 luck and records this shrine's name in shrinesPrayedToday. If the
 * dialogue ended on node 1, the inventory screen opens after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class Shrine : ScriptableDialogue {
	NPCdialogue n;

	
	int prevNode;
	bool willGive;
	bool actualGive;
	

	void Start() {
		n = GetComponent<NPCdialogue>();
	}
	

	public override void LeaveAction (int num) {
		GameManager.Instance.luck += Random.Range(5,15);
		if (!GameManager.Instance.shrinesPrayedToday.Contains(gameObject.name)) {
			GameManager.Instance.shrinesPrayedToday.Add(gameObject.name);
			if (GameManager.Instance.steamSc != null) {
				// Only the addition that brings the count to exactly 9 unlocks this. Repeat visits
				// to a listed shrine still add luck but skip this check.
				if(GameManager.Instance.shrinesPrayedToday.Count == 9) {
					GameManager.Instance.steamSc.UnlockAchievement(GameManager.Instance.steamSc.achievements[32]);
				}
			}
		}
		if (n.currentNode == 1) {
			StartCoroutine(DelayInv());
		}
	}
	IEnumerator DelayInv() {
		yield return new WaitForSeconds(0.1f);
		GameManager.Instance.curState = GameManager.GameState.inventoryScreen;
	}
}
