/*
 * Runs a quest dialogue stored in questConvs[1]. Holding itemSheet_122 jumps to conversation 3,
 * takes that item and turns off the collider and interaction. Holding any item from a second list
 * moves between conversations 1 and 2. Leaving conversation 3 spawns itemSheet_223 at the player
 * after 0.11 seconds and unlocks an achievement when steamSc exists. From conversation 4, wakeTime
 * is held at 2000.
 */
using UnityEngine;
using System.Collections;

public class Perv : ScriptableDialogue {

	public override void TalkAction (int num) {
	}
	/// <summary>
	/// Searches only inventory items, not the chest.
	/// </summary>
	bool CheckItem (string name) {
		bool found = false;
		foreach (Transform g in GameManager.Instance.invItems) {
			if (g.GetComponent<ItemInfo>().sp.name == name) {
				found = true;
			}
		}
		return found;
	}
	
	public override void EnterAction () {
		GameManager.Instance.qSlimy = true;
		// itemSheet_122 also appears in the rand list. The conversation 3 check below runs first,
		// so holding it goes to conversation 3 rather than 2.
			bool rand = false;
			if (CheckItem("itemSheet_1") || CheckItem("itemSheet_122") || CheckItem("itemSheet_123") || CheckItem("itemSheet_165") || CheckItem("itemSheet_178") || CheckItem("itemSheet_235") || CheckItem("itemSheet_275")) {
				rand = true;
			}
			
		// The != 3 test keeps the switch from running again once conversation 3 is current.
		if (CheckItem("itemSheet_122") && GetComponent<NPCdialogue>().currentConv != 3) {

			GetComponent<NPCdialogue>().currentConv = 3;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();
			GameManager.Instance.RemoveFromInvChest("itemSheet_122");
			GetComponent<Character>().wakeTime = 2000;
			GetComponent<Collider>().enabled = false;
			GetComponent<Character>().interactable = false;

		}
		else if (rand == true && GetComponent<NPCdialogue>().currentConv == 1) {
			// This only moves forward from conversation 1, so holding a listed item in a later
			// conversation changes nothing here.
			GetComponent<NPCdialogue>().currentConv = 2;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();	
		}
		else if(rand == false && GetComponent<NPCdialogue>().currentConv == 2) {

			// Losing every listed item while in conversation 2 moves back to 1. In other
			// conversations nothing changes.
			GetComponent<NPCdialogue>().currentConv = 1;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();
		}
	}
	
	public override void LeaveAction (int num) {
		// This reads the conversation before the -5 increment below. Leaving conversation 3 with
		// -5 still gives the item and then moves to 4.
		if (GetComponent<NPCdialogue>().currentConv == 3) {
			StartCoroutine(DelayedGive());
		}
		if (num == -5) {
			GetComponent<NPCdialogue>().currentNode = 0;
			GetComponent<NPCdialogue>().currentConv++;
			// To the next dialogue in the list
			GetComponent<NPCdialogue>().LoadConversation();
			
			}
		// This is saved after every leave so OnLevelWasLoaded can restore it.
		GameManager.Instance.questConvs[1] = GetComponent<NPCdialogue>().currentConv;
	}
	void OnLevelWasLoaded(int level) {
     	GetComponent<NPCdialogue>().currentConv = GameManager.Instance.questConvs[1];
		GetComponent<NPCdialogue>().LoadConversation();
		GetComponent<NPCdialogue>().UpdateText();
    }
	IEnumerator DelayedGive() {
		yield return new WaitForSeconds(0.11f);
		
		GameManager.Instance.itemManager.SpawnItem("itemSheet_223", GameManager.Instance.player.position, true, false, false, false);
		if (GameManager.Instance.steamSc != null) {
			GameManager.Instance.steamSc.UnlockAchievement(GameManager.Instance.steamSc.achievements[4]);
		}
	}
	void Update () {
		if (GetComponent<NPCdialogue>().currentConv == 4) {
			GetComponent<Character>().wakeTime = 2000;
		}
	}
}
