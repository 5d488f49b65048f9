/*
 * Runs a quest dialogue that needs questProgress 1 and any one of seven listed items held in the
 * inventory. On entry, a held item before conversation 3 switches to conversation 2. Ending
 * conversation 2 with code -5 takes that item and itemSheet_221, calls SkullTransfer and sets
 * chosenAdventurer. Any -5 exit moves to the next conversation, whose index questConvs[6] keeps
 * for level loads.
 */
using UnityEngine;

public class AliYaga : ScriptableDialogue {
	string cardName;

	public override void TalkAction (int num) {
	}
	/// <summary>
	/// Searches only inventory items, not the chest. On a match it stores the name in cardName, so
	/// LeaveAction can remove that same item later.
	/// </summary>
	bool CheckItem (string name) {
		bool found = false;
		foreach (Transform g in GameManager.Instance.invItems) {
			if (g.GetComponent<ItemInfo>().sp.name == name) {
				found = true;
				cardName = name;
			}
		}
		return found;
	}
	
	public override void EnterAction () {
		
		// The || chain stops at the first item found, so cardName holds the earliest match in this
		// order: holding 367 and 370 records 367.
		if (CheckItem("itemSheet_366") || CheckItem("itemSheet_367") || CheckItem("itemSheet_368") || CheckItem("itemSheet_369") || CheckItem("itemSheet_370") || CheckItem("itemSheet_371") || CheckItem("itemSheet_372")) {
			if (GetComponent<NPCdialogue>().currentConv < 3 && GameManager.Instance.questProgress == 1) {
				GetComponent<NPCdialogue>().currentConv = 2;
				GetComponent<NPCdialogue>().LoadConversation();
				GetComponent<NPCdialogue>().UpdateText();
			}
		}
	}
	
	public override void LeaveAction (int num) {

		if (num == -5) {
			if (GetComponent<NPCdialogue>().currentConv == 2) {
				// cardName was set by the EnterAction check that led into conversation 2.
				GameManager.Instance.RemoveFromInvChest(cardName);
				GameManager.Instance.RemoveFromInvChest("itemSheet_221");
				if (GameManager.Instance.steamSc != null) {
					GameManager.Instance.steamSc.UnlockAchievement(GameManager.Instance.steamSc.achievements[7]);
				}
				GameManager.Instance.SkullTransfer(transform);
				GameManager.Instance.chosenAdventurer = 141;
			}
			GetComponent<NPCdialogue>().currentNode = 0;
			GetComponent<NPCdialogue>().currentConv++;
			// To the next dialogue in the list
			GetComponent<NPCdialogue>().LoadConversation();
			
			}
		// This is saved on every leave, whatever num is, so OnLevelWasLoaded restores the same
		// conversation.
		GameManager.Instance.questConvs[6] = GetComponent<NPCdialogue>().currentConv;
	}
	
	void OnLevelWasLoaded(int level) {
		if (GameManager.Instance.questProgress != 1) {
			GetComponent<Character>().wakeTime = 2000;
		}
     	GetComponent<NPCdialogue>().currentConv = GameManager.Instance.questConvs[6];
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
