/*
 * Empty virtual hooks that NPCdialogue calls on conversation start, reply and leave.
 */
using UnityEngine;

public class ScriptableDialogue : MonoBehaviour {
	public virtual void TalkAction(int num){}
	public virtual void BuyAction(int num){}
	public virtual void EnterAction(){}
	public virtual void LeaveAction(int num){}
	public virtual void SellAction(){}
}
