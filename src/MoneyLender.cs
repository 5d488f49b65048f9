/*
 * Hands out itemSheet_70 when the dialogue reaches node 1, unless mugRisk is too high. Update
 * decides on the first frame at node 1, and LeaveAction spawns the item afterwards.
 */
using UnityEngine;
using System.Collections;

public class MoneyLender : ScriptableDialogue {
	NPCdialogue n;

	
	int prevNode;
	bool willGive;
	bool actualGive;
	

	void Start() {
		n = GetComponent<NPCdialogue>();
	}
	

	public override void LeaveAction (int num) {
		if (actualGive) {
			actualGive = false;
			StartCoroutine(DelayedGive());
		}
	}
	
	IEnumerator DelayedGive() {
		yield return new WaitForSeconds(0.11f);
		GameManager.Instance.itemManager.SpawnItem("itemSheet_70", GameManager.Instance.player.position, true, false, false, false);
	}
	
	void Update () {
		// A loan needs mugRisk under 5, plus either fewer than 30 credits or mugRisk under 2.5.
		// With 100 credits and mugRisk 3 there is no loan.
		willGive = GameManager.Instance.mugRisk < 5 && (GameManager.Instance.municipalCredits < 30 || GameManager.Instance.mugRisk < 2.5f);
		if (GameManager.Instance.curState == GameManager.GameState.interacting && transform == GameManager.Instance.closestItem) {
			if (n.currentNode == 1 && prevNode != 1) {

				if (willGive) {
					actualGive = true;
					GameManager.Instance.mugRisk++;
					// From 0, one loan raises mugRisk to (0+1)*1.5 = 1.5 and a second to 3.75.
					GameManager.Instance.mugRisk *= 1.5f;
				} else {
					actualGive = false;
					GetComponent<NPCdialogue>().GoToNode(2);
				}
			}
			prevNode = n.currentNode;
		}
	}
}
