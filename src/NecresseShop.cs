/*
 * When the dialogue first reaches node 4, this charges one credit if there are more than 1.1. It
 * then jumps to a node chosen by the luck band and puts rounded luck into the text where #l
 * appears. The fortune flag stops this from repeating until LeaveAction clears it.
 */
using UnityEngine;

public class NecresseShop : ScriptableDialogue {
	bool fortune;
	

	void Update () {
		
		// Without the flag this would rerun every frame. The band -144 < luck <= -93 goes to node
		// 4 and so stays on it.
		if (GetComponent<NPCdialogue>().currentNode == 4 && fortune == false) {
			fortune = true;
			if(GameManager.Instance.municipalCredits > 1.1f) {		
				GameManager.Instance.municipalCredits--;

			}

			// Bands are tested from high to low, each with a strict lower bound. Luck 250 fails
			// >493 and >333 and goes to node 8, while luck of exactly -502 goes to node 12.
			if(GameManager.Instance.luck > 493) {
				GetComponent<NPCdialogue>().GoToNode(9);
				
				}
			else if (GameManager.Instance.luck > 333) {
				GetComponent<NPCdialogue>().GoToNode(6);
				
				}
			else if (GameManager.Instance.luck > 246) {
				GetComponent<NPCdialogue>().GoToNode(8);
				}
			else if (GameManager.Instance.luck > 101){
				GetComponent<NPCdialogue>().GoToNode(2);
				}
			else if (GameManager.Instance.luck > 10) {
				GetComponent<NPCdialogue>().GoToNode(3);
				
				}
			else if (GameManager.Instance.luck > -93) {
				GetComponent<NPCdialogue>().GoToNode(7);
			
				}
			else if (GameManager.Instance.luck > -144) {
				GetComponent<NPCdialogue>().GoToNode(4);
			
				}
			else if(GameManager.Instance.luck > -278) {
				GetComponent<NPCdialogue>().GoToNode(10);
				}
			else if (GameManager.Instance.luck > -351){
				GetComponent<NPCdialogue>().GoToNode(5);
				}
			else if (GameManager.Instance.luck > -502) {
				GetComponent<NPCdialogue>().GoToNode(11);
				
				}
			else {
				GetComponent<NPCdialogue>().GoToNode(12);
				}


			// This runs after GoToNode, so the text replaced belongs to the new node. A luck of
			// 12.6 shows as 13.
			GetComponent<NPCdialogue>().dialogueText.text = GetComponent<NPCdialogue>().dialogueText.text.Replace("#l", Mathf.RoundToInt(GameManager.Instance.luck).ToString());
		}
	}
	
	public override void LeaveAction (int num) {
		fortune = false;
	}
}
