using UnityEngine;

/// <summary>
/// An item's sprite and the properties ItemManager's sheet gives it. While held it is hidden and
/// can't be touched.
/// </summary>
public class ItemInfo : MonoBehaviour {
	public Sprite sp;
	public bool wild = true;
	public bool held;
	public string flavorText;
	public bool edible;
	public bool quest;
	public float luck;
	public float foodLuck;

	private bool initialized = false;

	void Start(){
		if(!initialized){
			InitializeTrashInfo();
		}
	}

	/// <summary>
	/// Reads the item from its sprite name, "itemSheet_" and its index, and names the object after it.
	/// </summary>
	public void InitializeTrashInfo(){
		initialized = true;
		tag = "item";
		sp = GetComponent<SpriteRenderer>().sprite;
		ItemManager im = GameManager.Instance.itemManager;
		ItemManager.ItemProperties ip = (ItemManager.ItemProperties)im.itemPropertiesList[im.GetFilename(sp.name, false)];
		name = ip.name;
		flavorText = ip.flavorText;
		edible = ip.edible;
		quest = ip.quest;
		luck = ip.luck;
		foodLuck = ip.foodLuck;
	}

	void Update(){
		GetComponent<Renderer>().enabled = !held;
		GetComponent<Collider>().enabled = !held;
	}
}
