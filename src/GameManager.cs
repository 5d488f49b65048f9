using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's persistent state and the player's side of the town: what the player can reach and
/// starts with the interact action, the time of day, money, luck, quests, the inventory and the
/// chest, and the item view and dialogue UI the other scripts write to.
/// </summary>
public class GameManager : UnitySingletonPersistent<GameManager> {

	public enum GameState { walking, interacting, inventoryScreen }

	public GameState curState;
	public Transform closestItem;
	public Transform player;
	public ItemManager itemManager;
	public DialogueManager dialogueManager;
	public NPCmanager NPCman;
	public SteamScript steamSc;
	public InputActions ia = new InputActions();

	public bool usingGamepad;
	public bool paused;
	public int currentLevel;
	public bool intro;
	public bool cinematic;
	public int weekDay;
	public bool stormy;
	// The time of day from 0 to 1, passing in dayLength seconds.
	public float timeNum;
	public float dayLength = 600;
	public bool[] tempGoals = new bool[10];

	public float municipalCredits;
	public float luck;
	public float mugRisk;
	public float muggedTimer;
	public int incineratorCharges;

	public int questProgress;
	public int[] questConvs = new int[7];
	public int chosenAdventurer;
	public List<string> shrinesPrayedToday = new List<string>();
	public List<Transform> invItems = new List<Transform>();
	public List<Transform> chestItems = new List<Transform>();
	public bool qAata;
	public bool qHeather;
	public bool qOrloqq;
	public bool qRhiande;
	public bool qSlimy;

	public Text dialText;
	public Button dialButton1;
	public Button dialButton2;
	public Button dialButton3;
	public Image itemPreview;
	public Text itemText;
	public Text itemName;
	public Text eatButtonText;
	public Button buyButton;
	// The town's screens, each under a Canvas of its own: a hidden Canvas takes no clicks.
	public Canvas dialogueCanvas;
	public Canvas itemCanvas;
	public Canvas invCanvas;
	public Canvas chestCanvas;

	public Transform skull;
	public Transform zigDoor;
	// How near the player must be to interact with something.
	public float reach = 1.5f;

	void OnLevelWasLoaded(int level){
		currentLevel = level;
		NPCman = FindObjectOfType(typeof(NPCmanager)) as NPCmanager;
		player = Find("Player");
		skull = Find("Skull");
		zigDoor = Find("ZigDoor");
		// The new scene's NPCs look up the reply buttons' labels, which only active buttons give.
		dialButton2.gameObject.SetActive(true);
		dialButton3.gameObject.SetActive(true);
	}

	Transform Find(string objectName){
		GameObject found = GameObject.Find(objectName);
		return found != null ? found.transform : null;
	}

	void Update(){
		Act();
		// Each screen shows in the state that uses it, and none on the title.
		bool at = currentLevel == 1 && closestItem != null;
		dialogueCanvas.enabled = at && curState == GameState.interacting && closestItem.GetComponent<NPCdialogue>() != null;
		itemCanvas.enabled = at && curState == GameState.interacting && closestItem.GetComponent<ItemInfo>() != null;
		invCanvas.enabled = currentLevel == 1 && curState == GameState.inventoryScreen;
		chestCanvas.enabled = invCanvas.enabled && at && closestItem.CompareTag("chest");
	}

	void Act(){
		if(Input.anyKeyDown){
			usingGamepad = Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton1);
		}
		if(currentLevel != 1){
			return;
		}
		muggedTimer += Time.deltaTime;
		timeNum = Mathf.Min(1, timeNum + Time.deltaTime / dayLength);
		if(Input.GetKeyDown(KeyCode.Escape)){
			paused = !paused;
		}
		if(paused || curState != GameState.walking){
			return;
		}
		if(Input.GetKeyDown(KeyCode.Tab)){
			curState = GameState.inventoryScreen;
			return;
		}

		// The nearest thing within reach that can be talked to, picked up or opened.
		closestItem = null;
		float nearest = float.MaxValue;
		foreach(Collider c in Physics.OverlapSphere(player.position, reach)){
			Character chara = c.GetComponent<Character>();
			ItemInfo item = c.GetComponent<ItemInfo>();
			bool talks = c.GetComponent<NPCdialogue>() != null && (chara == null || (chara.interactable && !chara.despawned));
			float dist = Vector3.Distance(player.position, c.transform.position);
			if((talks || (item != null && !item.held) || c.CompareTag("chest")) && dist < nearest){
				nearest = dist;
				closestItem = c.transform;
			}
		}

		if(closestItem == null || !ia.Interact.WasPressed){
			return;
		}
		if(closestItem.GetComponent<ItemInfo>() != null){
			PickUpItem();
		}
		else if(closestItem.CompareTag("chest")){
			curState = GameState.inventoryScreen;
		}
		else{
			// NPCdialogue takes over; a conversation not loaded yet shows once it loads.
			curState = GameState.interacting;
			NPCdialogue npcd = closestItem.GetComponent<NPCdialogue>();
			if(npcd.convLength >= 0){
				npcd.UpdateText();
			}
		}
	}

	/// <summary>
	/// Shows closestItem in the item view.
	/// </summary>
	public void PickUpItem(){
		curState = GameState.interacting;
		ItemInfo info = closestItem.GetComponent<ItemInfo>();
		itemPreview.sprite = info.sp;
		itemText.text = info.flavorText;
		itemName.text = closestItem.name;
		itemManager.PlayUISound(5);
	}

	/// <summary>
	/// closestItem is left pointing at the kept item; SpawnItem clears it.
	/// </summary>
	public void KeepItem(){
		invItems.Add(closestItem);
		closestItem.GetComponent<ItemInfo>().held = true;
		itemManager.PlayUISound(6);
		curState = GameState.walking;
	}

	public void DropItem(){
		closestItem.position = player.position;
		closestItem.GetComponent<ItemInfo>().held = false;
		curState = GameState.walking;
	}

	public void EatItem(){
		luck += closestItem.GetComponent<ItemInfo>().foodLuck;
		itemManager.PlayUISound(4);
		Destroy(closestItem.gameObject);
		curState = GameState.walking;
	}

	public void BurnItem(){
		incineratorCharges--;
		luck += closestItem.GetComponent<ItemInfo>().luck;
		itemManager.PlayUISound(3);
		Destroy(closestItem.gameObject);
		curState = GameState.walking;
	}

	/// <summary>
	/// Removes and destroys the first item with this sprite name, looking in the inventory first.
	/// </summary>
	public void RemoveFromInvChest(string spriteName){
		foreach(List<Transform> items in new List<Transform>[] { invItems, chestItems }){
			foreach(Transform t in items){
				if(t.GetComponent<ItemInfo>().sp.name == spriteName){
					items.Remove(t);
					Destroy(t.gameObject);
					return;
				}
			}
		}
	}

	public void GetMugged(){
		municipalCredits = 0;
		muggedTimer = 0;
	}

	public void SkullTransfer(Transform target){
		skull.position = target.position;
		skull.SetParent(target);
	}

	/// <summary>
	/// Raises the ziggurat door 4 units over 3 seconds.
	/// </summary>
	public IEnumerator OpenZigDoor(){
		Vector3 shut = zigDoor.position;
		Vector3 open = shut + new Vector3(0, 4, 0);
		for(float t = 0; t < 1; t += Time.deltaTime / 3){
			zigDoor.position = Vector3.Lerp(shut, open, t);
			yield return null;
		}
		zigDoor.position = open;
	}

	public void SelectBuyButton(){
		if(usingGamepad){
			EventSystem.current.SetSelectedGameObject(buyButton.gameObject);
		}
	}

	/// <summary>
	/// Casts straight down from high above; where nothing is hit the ground is at y = 0.
	/// </summary>
	public Vector3 GetGroundPosition(Vector2 xz){
		RaycastHit hit;
		if(Physics.Raycast(new Vector3(xz.x, 1000, xz.y), new Vector3(0, -1, 0), out hit, 2000)){
			return hit.point;
		}
		return new Vector3(xz.x, 0, xz.y);
	}
}
