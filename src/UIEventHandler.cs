/*
 * Forwards item and dialogue button presses to the GameManager, moves items between the inventory
 * and chest lists, and each frame enables the keep, eat and incinerate buttons to suit the item
 * being inspected.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEventHandler : MonoBehaviour {

	public Button keepButton;
	public Button eatButton;
	public Button incinerateButton;

	private GameManager gMan;

	// Use this for initialization
	void Start () {
		gMan = UnitySingletonPersistent<GameManager>.Instance;
	}

	public void DropButton(){
		gMan.DropItem();
	}

	public void KeepButton(){
		gMan.KeepItem();
	}

	public void EatButton(){
		gMan.EatItem();
	}

	public void BurnButton(){
		gMan.BurnItem();
	}

	/// <summary>
	/// A reply button passes its number, 0 to 2, to the NPC being talked to.
	/// </summary>
	public void TalkButton(int num){
		gMan.closestItem.GetComponent<NPCdialogue>().Talk(num);
	}

	public void ChestToInv(int num){

		// The inventory holds nine; when full, its ninth item goes into the chest before the
		// chosen chest item comes out.
		if(gMan.chestItems.Count > num && gMan.chestItems[num] != null){
			if(gMan.invItems.Count < 9){
				gMan.invItems.Add(gMan.chestItems[num]);

				GameObject.Find("shelf2").GetComponent<ShelfScript>().chosed = false;

				gMan.chestItems.RemoveAt(num);
			}
			else{
				// Appending to the chest leaves index num unchanged, so the chosen item is still
				// found there afterwards.
				gMan.chestItems.Add(gMan.invItems[8]);
				gMan.invItems.RemoveAt(8);

				gMan.invItems.Add(gMan.chestItems[num]);
				gMan.chestItems.RemoveAt(num);
				
				GameObject.Find("shelf2").GetComponent<ShelfScript>().chosed = false;
			}
		}
	}

	public void InvSelect(int num){
		// Away from a chest the item leaves the inventory and is shown in the inspection panel; at
		// a chest it is stored instead.
		if(gMan.closestItem == null || gMan.closestItem.tag != "chest"){
			if(gMan.invItems.Count > num && gMan.invItems[num] != null){
				gMan.curState = GameManager.GameState.interacting;
				gMan.closestItem = gMan.invItems[num];
				gMan.closestItem.GetComponent<ItemInfo>().held = false;

				gMan.invItems.Remove(gMan.closestItem);

				gMan.itemPreview.sprite = gMan.closestItem.GetComponent<SpriteRenderer>().sprite;
				gMan.itemText.text = gMan.closestItem.GetComponent<ItemInfo>().flavorText;
				gMan.itemName.text = gMan.closestItem.name;
			}
		}
		else{
			if(gMan.invItems.Count > num && gMan.invItems[num] != null){
				// The chest takes up to 21 items; when full, its last item moves to the inventory
				// first, and appending there keeps index num on the selected item.
				if(gMan.chestItems.Count < 21){
					gMan.chestItems.Add(gMan.invItems[num]);
					gMan.invItems.RemoveAt(num);
				}
				else{
					gMan.invItems.Add(gMan.chestItems[20]);
					gMan.chestItems.RemoveAt(20);

					gMan.chestItems.Add(gMan.invItems[num]);
					gMan.invItems.RemoveAt(num);
				}
			}
		}
	}

	public void CloseInv(){
		gMan.curState = GameManager.GameState.walking;
	}
	
	// Update is called once per frame
	void Update () {
		if(gMan.curState == GameManager.GameState.interacting && gMan.closestItem != null && gMan.closestItem.CompareTag("item")){


			if(!gMan.closestItem.GetComponent<ItemInfo>().edible){
				eatButton.interactable = false;
				gMan.eatButtonText.text = "can't eat";
			}
			else{
				eatButton.interactable = true;
				gMan.eatButtonText.text = "eat";
			}
			// Quest items can never be burned, and burning also needs a charge left.
			if(gMan.incineratorCharges <= 0 || gMan.closestItem.GetComponent<ItemInfo>().quest){
				incinerateButton.interactable = false;
			}
			else{
				incinerateButton.interactable = true;
			}
			// Keep is offered only below the nine-item inventory limit.
			if(gMan.invItems.Count >= 9){
				keepButton.interactable = false;
			}
			else{
				keepButton.interactable = true;
			}
		}
	}
}
