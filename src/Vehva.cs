/*
 * Runs a quest dialogue stored in questConvs[4] that costs 900 credits. Entering with
 * questProgress 1 and more than 900 credits switches to conversation 2. Otherwise conversation 2
 * falls back to 1. Ending conversation 2 with -5 takes itemSheet_221 and the credits, calls
 * SkullTransfer, unlocks an achievement and sets chosenAdventurer. Any -5 exit moves to the next
 * conversation.
 */
using UnityEngine;

public class Vehva : ScriptableDialogue {

	public override void TalkAction (int num) {
	}
	
	public override void EnterAction () {
		
		// The test is strictly greater, so exactly 900 credits is not enough. It is checked again
		// on every entry.
		if (GameManager.Instance.municipalCredits > 900 && GameManager.Instance.questProgress == 1) {
			GetComponent<NPCdialogue>().currentConv = 2;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();
		}
		else if (GetComponent<NPCdialogue>().currentConv == 2) {
			GetComponent<NPCdialogue>().currentConv = 1;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();		
		}
	}
	
	public override void LeaveAction (int num) {
		if (num == -5) {
			if (GetComponent<NPCdialogue>().currentConv == 2) {
				GameManager.Instance.RemoveFromInvChest("itemSheet_221");
				GameManager.Instance.municipalCredits -= 900;
				GameManager.Instance.SkullTransfer(transform);
				if (GameManager.Instance.steamSc != null) {
					GameManager.Instance.steamSc.UnlockAchievement(GameManager.Instance.steamSc.achievements[7]);
				}
				GameManager.Instance.chosenAdventurer = 29;
			}
			GetComponent<NPCdialogue>().currentNode = 0;
			GetComponent<NPCdialogue>().currentConv++;
			// To the next dialogue in the list
			GetComponent<NPCdialogue>().LoadConversation();
			
			
			}
		// This is saved on every leave so OnLevelWasLoaded can restore it.
		GameManager.Instance.questConvs[4] = GetComponent<NPCdialogue>().currentConv;
	}
	void OnLevelWasLoaded(int level) {
		if (GameManager.Instance.questProgress != 1) {
			GetComponent<Character>().wakeTime = 2000;
		}
     	GetComponent<NPCdialogue>().currentConv = GameManager.Instance.questConvs[4];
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
