using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speech bubble of one NPC: knows when its NPC is being talked to, shows the wares panel and
/// prices the wares.
/// </summary>
public class DialogueScript : MonoBehaviour {
	public NPCdialogue npcd;
	public bool wasTalking;
	public bool wareDisplay;
	public bool trader;
	// A screen, such as a sign, has no character's voice.
	public bool screen;
	public GameObject waresPanel;
	// The wares by sprite name ("itemSheet_" and index), and the Text that shows each one's price.
	public string[] wares;
	public Text[] prices;

	// Prices the wares for buying; a sign's screen has none.
	void Start(){
		if(wares != null){
			ChangeCost();
		}
	}

	void Update(){
		GameManager gMan = GameManager.Instance;
		wasTalking = npcd != null && gMan.curState == GameManager.GameState.interacting && gMan.closestItem == npcd.transform;
		if(waresPanel != null){
			waresPanel.SetActive(wasTalking && wareDisplay);
		}
	}

	public void Leave(){
		wasTalking = false;
		GameManager.Instance.curState = GameManager.GameState.walking;
	}

	/// <summary>
	/// Each ware costs its value to buy, and a trader gets half of it.
	/// </summary>
	public void ChangeCost(){
		ItemManager im = GameManager.Instance.itemManager;
		for(int i = 0; i < wares.Length; i++){
			float value = ((ItemManager.ItemProperties)im.itemPropertiesList[im.GetFilename(wares[i], false)]).value;
			prices[i].text = (trader ? value / 2 : value).ToString();
		}
	}
}
