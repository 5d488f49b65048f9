/*
 * Reads item definitions from an XML text asset into a table keyed by file name, creates item
 * objects in the scene from sprites on the itemSheet sheet, and plays the shared menu and item
 * sounds. Initialize has to run before GetFilename or SpawnItem, since both read itemTableKeys and
 * itemPropertiesList. An item's sprite index is its position among the <item> elements, so the XML
 * order must match the sheet order. SpawnItem can also hand the new object to the GameManager as
 * held, kept or chest contents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour {

	public PlayAudioRandomly burnAudio;
	public PlayAudioRandomly cashRegister;
	public AudioSource menuCancel;
	public AudioSource menuHover;
	public AudioSource menuConfirm;
	public AudioSource pickUp;
	public AudioSource pocket;
	public AudioSource eat;

	public Color cursorColorRed;
	public Color cursorColorYellow;
	public Color cursorColorGreen;

	public Transform trashStink;
	public Transform itemShadow;

	public Transform festivalLights;
	public Transform festivalScaffolds;

	/// <summary>
	/// Hashtable.Add throws on a repeated key, so every file name in the XML must be unique.
	/// </summary>
	public Hashtable itemPropertiesList = new Hashtable();
	/// <summary>
	/// File names in XML order; position i holds the item whose spriteIndex is i.
	/// </summary>
	public List<string> itemTableKeys = new List<string>();

	public TextAsset infoAsset;
	public XmlNodeList itemInfoList;

	public Image keyPrompt;
	public Image itemArrow;

	public SkullPlinth skullPlinth;

	private bool initialized = false;

	public class ItemProperties
	{
		public string name;
		public string flavorText;
		public string filename;
		public bool quest;
		public bool edible;
		public float spawnFreq;
		public float value;
		public float luck;
		public float foodLuck;
		public int poison;
		public int spriteIndex;
	}

	/// <summary>
	/// 0 to 7 pick cancel, confirm, hover, burn, eat, pick-up, pocket and cash register; other
	/// numbers play nothing, and hover is silent on a gamepad.
	/// </summary>
	public void PlayUISound(int num){
		if(num==0){
			menuCancel.Play();
		}
		else if(num==1){
			menuConfirm.Play ();
		}
		else if(num==2){
			if(!UnitySingletonPersistent<GameManager>.Instance.usingGamepad){
				menuHover.Play ();
			}
		}
		else if(num==3){
			burnAudio.PlayRandomSound(false);
		}
		else if(num==4){
			eat.Play ();
		}
		else if(num==5){
			pickUp.Play ();
		}
		else if(num==6){
			pocket.Play ();
		}
		else if(num==7){
			cashRegister.PlayRandomSound(false);
		}

	}

	void Start () {
		// Lets an earlier Initialize call stand, since loading twice would throw on the repeated
		// keys.
		if(!initialized){
			Initialize();
		}
	}

	public void Initialize(){
		initialized = true;

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(infoAsset.text);
		itemInfoList = doc.GetElementsByTagName("item");

			for(int i = 0; i < itemInfoList.Count; i++){
				XmlNode itemNode = itemInfoList[i];
				ItemProperties ip = new ItemProperties();
				ip.spriteIndex = i;


					XmlNodeList itemContent = itemNode.ChildNodes;

					// Unknown child elements are skipped; a malformed number or boolean makes
					// Parse throw and stops the load.
					foreach(XmlNode itemTrait in itemContent){
						switch (itemTrait.Name){
							case "name":
								ip.name = itemTrait.InnerText;
								break;
							case "flavorText":
								ip.flavorText = itemTrait.InnerText;
								break;
							case "edible":
								ip.edible = bool.Parse(itemTrait.InnerText);
								break;
							case "poison":
								ip.poison = int.Parse(itemTrait.InnerText);
								break;
							case "value":
								ip.value = float.Parse(itemTrait.InnerText);
								break;
							case "spawnFreq":
								ip.spawnFreq = float.Parse(itemTrait.InnerText);
								break;
							case "luck":
								ip.luck = float.Parse(itemTrait.InnerText);
								break;
							case "foodLuck":
								ip.foodLuck = float.Parse(itemTrait.InnerText);
								break;
							case "quest":
								ip.quest = bool.Parse(itemTrait.InnerText);
								break;
							default:
								break;
						}
					}

				// InnerText joins all text inside the element, so the key is that text up to its
				// first newline.
				ip.filename = itemNode.InnerText.Split('\n')[0];
				itemTableKeys.Add(ip.filename);
				itemPropertiesList.Add(ip.filename, ip);
			}
	}

	public string GetFilename(string index, bool num = true){
		string returnString = "";
		if(num){
			// Substring(10) skips the nine-letter prefix and one separator, so "itemSheet_7" gives
			// 7; because spriteIndex equals that position, this branch returns "7" again.
			returnString = ((ItemProperties)itemPropertiesList[ itemTableKeys[(int.Parse(index.Substring(10)))] ]).spriteIndex.ToString();
		}
		else{
			returnString = ((ItemProperties)itemPropertiesList[ itemTableKeys[(int.Parse(index.Substring(10)))] ]).filename;
		}
		return returnString;
	}

	public Transform SpawnItem(string filename, Vector3 pos, bool give = false, bool inv=false, bool wild = true, bool chest = false){
		Sprite spriteToUse;
		// Sheet-style names carry the sprite index themselves; any other name must be a key loaded
		// by Initialize.
		if(filename.Length >= 9 && filename.Substring(0, 9) == "itemSheet"){
			spriteToUse = Resources.LoadAll<Sprite>("itemSheet")[int.Parse(filename.Substring(10))];
		}
		else{
			spriteToUse = Resources.LoadAll<Sprite>("itemSheet")[((ItemProperties)itemPropertiesList[ filename ]).spriteIndex];
		}

		GameObject item = new GameObject(filename, typeof(SpriteRenderer));
		item.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		ItemInfo info = item.AddComponent<ItemInfo>();
	 	info.wild = wild;
	 	SphereCollider spColl = item.AddComponent<SphereCollider>();

		item.layer = LayerMask.NameToLayer("Item");
		item.GetComponent<SpriteRenderer>().sprite = spriteToUse;
		item.GetComponent<Renderer>().material = Resources.Load<Material>("itemMaterial");
		spColl.radius = 0.13f;
		spColl.isTrigger = true;
		item.transform.position = pos;
		// 90 degrees about x lays the sprite flat, with a random turn about the vertical axis.
		item.transform.rotation = Quaternion.Euler(90, Random.Range(0f, 360f), 0);

		// The three flags are checked independently, so one call can trigger several hand-offs.
		if(give){
			info.InitializeTrashInfo();
			UnitySingletonPersistent<GameManager>.Instance.closestItem = item.transform;
			UnitySingletonPersistent<GameManager>.Instance.PickUpItem();
		}

		// Kept only while the inventory has fewer than five items; closestItem is cleared again
		// afterwards.
		if(inv && UnitySingletonPersistent<GameManager>.Instance.invItems.Count < 5){
			info.wild = false;
			UnitySingletonPersistent<GameManager>.Instance.closestItem = item.transform;
			UnitySingletonPersistent<GameManager>.Instance.KeepItem();
			UnitySingletonPersistent<GameManager>.Instance.closestItem = null;
		}

		// Stored only below twenty chest entries; otherwise the object keeps the caller's wild
		// flag.
		if(chest && UnitySingletonPersistent<GameManager>.Instance.chestItems.Count < 20){
			info.wild = false;
			UnitySingletonPersistent<GameManager>.Instance.chestItems.Add(item.transform);
		}

		return item.transform;
	}

	public void Replace(ItemInfo itm, string filename){
		Sprite spriteToUse = Resources.LoadAll<Sprite>("itemSheet")[int.Parse(filename.Substring(10))];

		itm.GetComponent<SpriteRenderer>().sprite = spriteToUse;
		itm.InitializeTrashInfo();

	}
}
