/*
 * Runs a quest dialogue stored in questConvs[0]. EnterAction switches to conversation 2 when the
 * needed items are held and sets wakeTime to 0.67. After the character despawns in conversation 2,
 * Update places it at a fixed point with onBus set and moves to conversation 3. Entering in
 * conversation 3 starts GameManager's OpenZigDoor coroutine. Exit code -5 advances the
 * conversation; -6 turns off the collider and interaction.
 */
using UnityEngine;

public class Necresse : ScriptableDialogue {
	public override void TalkAction (int num) {
		
	}
	void OnLevelWasLoaded(int level) {
     	GetComponent<NPCdialogue>().currentConv = GameManager.Instance.questConvs[0];
		GetComponent<NPCdialogue>().LoadConversation();
		GetComponent<NPCdialogue>().UpdateText();
		// Restoring conversation 2 also restores the 0.67 wakeTime that EnterAction set when it
		// first switched.
		if (GetComponent<NPCdialogue>().currentConv == 2) {
			GetComponent<Character>().wakeTime = 0.67f;
		}
    }
	void Update () {
		// Incrementing to 3 makes this test false, so the move happens on one frame only.
		if (GetComponent<Character>().despawned && GetComponent<NPCdialogue>().currentConv == 2) {
			GetComponent<Character>().onBus = true;
			transform.position = new Vector3(-85.9f, 16.041f, -80f);
			GetComponent<NPCdialogue>().currentNode = 0;
			GetComponent<NPCdialogue>().currentConv++;
			GetComponent<NPCdialogue>().LoadConversation();
			Debug.Log("rhiande in position");
		}
		if (GetComponent<NPCdialogue>().currentConv == 5) {
			GetComponent<Character>().wakeTime = 2000;
		}
	}
	/// <summary>
	/// Checks both inventory and chest and removes nothing.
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
		GameManager.Instance.qRhiande = true;
		// Before conversation 3, all nine items, 102 to 110, are needed. They may be in the inventory
		// or the chest, and none are taken.
		if(GetComponent<NPCdialogue>().currentConv < 3 && CheckItem("itemSheet_102") && CheckItem("itemSheet_103") && CheckItem("itemSheet_104") && CheckItem("itemSheet_105") && CheckItem("itemSheet_106") && CheckItem("itemSheet_107") && CheckItem("itemSheet_108") && CheckItem("itemSheet_109") && CheckItem("itemSheet_110")) {
			GetComponent<NPCdialogue>().currentConv = 2;
			GetComponent<NPCdialogue>().LoadConversation();
			GetComponent<NPCdialogue>().UpdateText();
			GetComponent<Character>().wakeTime = 0.67f;
		}
		// The item check above can only set conversation 2, so this branch runs only when
		// conversation 3 was already current on entry.
		if (GetComponent<NPCdialogue>().currentConv == 3) {
			StartCoroutine(GameManager.Instance.OpenZigDoor());
		}
	}
	
	public override void LeaveAction (int num) {
		if (num == -5) {
			GetComponent<NPCdialogue>().currentNode = 0;
			GetComponent<NPCdialogue>().currentConv++;
			GetComponent<NPCdialogue>().LoadConversation();

			}
		if (num == -6) {
			GetComponent<Collider>().enabled = false;
			GetComponent<Character>().interactable = false;
		
		}
		// This is saved on every leave so a level load brings back the same conversation.
		GameManager.Instance.questConvs[0] = GetComponent<NPCdialogue>().currentConv;
	}
}
