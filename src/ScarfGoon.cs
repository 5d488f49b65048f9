/*
 * On the frame the dialogue first reaches node 1, this may mug the player, with odds that rise
 * with mugRisk. Otherwise it jumps to node 2.
 */
using UnityEngine;

public class ScarfGoon : ScriptableDialogue {
	NPCdialogue n;
	int prevNode;

	void Start() {
		n = GetComponent<NPCdialogue>();
	}
	void Update () {
		if (GameManager.Instance.curState == GameManager.GameState.interacting && transform == GameManager.Instance.closestItem) {
			
			if (n.currentNode == 1 && prevNode != 1) {
				// Mugging needs mugRisk above 0.222, muggedTimer above 20 and more than 25
				// credits. With mugRisk 1 the chance is 1 - 0.222 = 77.8%.
				if ((Random.Range(0f, GameManager.Instance.mugRisk) > 0.222f && GameManager.Instance.muggedTimer > 20 && GameManager.Instance.municipalCredits > 25f )) {
					GameManager.Instance.GetMugged();
				}
				else {
					if (GameManager.Instance.municipalCredits > 220f) {
						GameManager.Instance.mugRisk *= 5;
					}
					GetComponent<NPCdialogue>().GoToNode(2);
					
				}
			
			}
			
			
			prevNode = n.currentNode;
		}
	}
}
