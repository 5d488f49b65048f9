/*
 * Talk actions 14 and 15 set over, turn off the collider and call SkullTransfer, to outDoor or
 * outCeil. Only 14 also sets adventure.
 */
using UnityEngine;

public class SkullQuest : ScriptableDialogue {
	public bool over;
	public bool adventure;
	public Transform outDoor;
	public Transform outCeil;
	public override void TalkAction (int num) {
		if (num == 14) {
			over = true;
			GetComponent<Collider>().enabled = false;
			adventure = true;
			GameManager.Instance.SkullTransfer(outDoor);
		}
		else if (num == 15) {
			over = true;
			GetComponent<Collider>().enabled = false;
			GameManager.Instance.SkullTransfer(outCeil);
		}
	}
}
