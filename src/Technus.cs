/*
 * Runs a quest dialogue stored in questConvs[3] that needs questProgress 1 and itemSheet_177 in
 * the inventory. Entering before conversation 3 with that item switches to conversation 2. Ending
 * with -5 advances the conversation; from conversation 2 it also calls SkullTransfer, unlocks an
 * achievement and sets chosenAdventurer. While questProgress is not 1, Update holds wakeTime at
 * 2000; otherwise wakeTime is 0 and sleepTime 2000.
 */
using UnityEngine;

public class Technus : ScriptableDialogue {

	public override void TalkAction (int num) {
	}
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
		// All three conditions are checked again on each entry. Without the item or questProgress
		// 1, the current conversation stays as it is.
		if (CheckItem("itemSheet_177") && GetComponent<NPCdialogue>().currentConv < 3 && GameManager.Instance.questProgress == 1 ) {
			GetComponent<NPCdialogue>().currentConv = 2;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();
		}
	}
	
	public override void LeaveAction (int num) {
		if (num == -5) {
			// Unlike AliYaga and Vehva, these removals run on every -5 exit, not only from
			// conversation 2.
			GameManager.Instance.RemoveFromInvChest("itemSheet_177");
			GameManager.Instance.RemoveFromInvChest("itemSheet_221");
			if (GetComponent<NPCdialogue>().currentConv == 2) {
				GameManager.Instance.SkullTransfer(transform);
				if (GameManager.Instance.steamSc != null) {
					GameManager.Instance.steamSc.UnlockAchievement(GameManager.Instance.steamSc.achievements[7]);
				}
				GameManager.Instance.chosenAdventurer = 137;
			}

			GetComponent<NPCdialogue>().currentNode = 0;
			GetComponent<NPCdialogue>().currentConv++;
			GetComponent<NPCdialogue>().LoadConversation();
			
		}
		// This is saved on every leave so OnLevelWasLoaded restores the same conversation.
		GameManager.Instance.questConvs[3] = GetComponent<NPCdialogue>().currentConv;
	}
	void OnLevelWasLoaded(int level) {
		if (GameManager.Instance.questProgress != 1) {
			GetComponent<Character>().wakeTime = 2000;
		}
     	GetComponent<NPCdialogue>().currentConv = GameManager.Instance.questConvs[3];
		GetComponent<NPCdialogue>().LoadConversation();
		GetComponent<NPCdialogue>().UpdateText();
    }
	void Update () {
		if (GameManager.Instance.questProgress != 1) {
			GetComponent<Character>().wakeTime = 2000;
		}
		else {
			GetComponent<Character>().wakeTime = 0;
			GetComponent<Character>().sleepTime = 2000;
		}
	}
}
