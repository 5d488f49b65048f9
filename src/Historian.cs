/*
 * Runs a quest dialogue stored in questConvs[2]. Entering with items 222, 223 and 224 all held
 * switches to conversation 2, takes the three items and sets questProgress to 1. Ending
 * conversation 2 with code -5 spawns itemSheet_221 at the player after a short delay, and any -5
 * exit moves to the next conversation.
 */
using UnityEngine;
using System.Collections;

public class Historian : ScriptableDialogue {
	public override void TalkAction (int num) {
	}
	/// <summary>
	/// Checks both inventory and chest, and an item in either one counts.
	/// </summary>
	bool CheckItem (string name) {
		bool found = false;
		foreach (Transform g in GameManager.Instance.invItems) {
			if (g.GetComponent<ItemInfo>().sp.name == name) {
				found = true;
			}
		}
		
		foreach (Transform g in GameManager.Instance.chestItems) {
			if (g.GetComponent<ItemInfo>().sp.name == name) {
				found = true;
			}
		}
		return found;
	}
	
	public override void EnterAction () {
		GameManager.Instance.qOrloqq = true;
		// The items are removed right after the switch, so a later entry no longer matches and
		// does not reset to conversation 2.
		if(CheckItem("itemSheet_222") && CheckItem("itemSheet_223") && CheckItem("itemSheet_224")) {
			GetComponent<NPCdialogue>().currentConv = 2;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();
			GameManager.Instance.RemoveFromInvChest("itemSheet_222");
			GameManager.Instance.RemoveFromInvChest("itemSheet_223");
			GameManager.Instance.RemoveFromInvChest("itemSheet_224");
			GameManager.Instance.questProgress = 1;
		}
	}
	void OnLevelWasLoaded(int level) {
     	GetComponent<NPCdialogue>().currentConv = GameManager.Instance.questConvs[2];
		GetComponent<NPCdialogue>().LoadConversation();
		GetComponent<NPCdialogue>().UpdateText();
		
    }
	
	public override void LeaveAction (int num) {
		Debug.Log(num);
		if (num == -5) {
			if (GetComponent<NPCdialogue>().currentConv == 2) {
				// The test reads the conversation before the increment below, so the item is given
				// when leaving 2, not 3.
				StartCoroutine(DelayedGive());
				}
			GetComponent<NPCdialogue>().currentNode = 0;
			GetComponent<NPCdialogue>().currentConv++;
			// To the next dialogue in the list
			GetComponent<NPCdialogue>().LoadConversation();
			
			
			}
		GameManager.Instance.questConvs[2] = GetComponent<NPCdialogue>().currentConv;
		
	}
	
	IEnumerator DelayedGive() {
		yield return new WaitForSeconds(0.11f);
		GameManager.Instance.itemManager.SpawnItem("itemSheet_221", GameManager.Instance.player.position, true, false, false, false);
	}
	

}
