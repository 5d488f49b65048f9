/*
 * Runs one NPC's branching conversation: it loads a named conversation from the dialogue XML into
 * an array of ConvNode pages, shows the current page's prompt and up to three replies on the
 * shared dialogue UI, and follows the link of the reply the player picks. Update does the setup in
 * stages over several frames, first the portrait, then finding or creating a DialogueScript, then
 * loading the conversation. It also fires ScriptableDialogue hooks when a conversation starts, on
 * each reply and on leaving. Negative link codes mean leaving or opening the ware display rather
 * than moving to a page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NPCdialogue : MonoBehaviour {

	public ScriptableDialogue sd;
	private Character c;
	public bool sign;

	public bool useRumor;

	public Text dialogueText;
	public int randomConv = -1;
	public List<string> convNames = new List<string>();

	public PlayAudioRandomly alwaysPlaySound;

	public Text b1Text;
	public Text b2Text;
	public Text b3Text;

	public Button button1;
	public Button button2;
	public Button button3;

	/// <summary>
	/// Index into convNames of the conversation LoadConversation looks for.
	/// </summary>
	public int currentConv;
	public int spriteNum;
	public string NPCname;

	public DialogueScript dialoguer;

	private int dialogueInitCounter = 0;

	private int portraited = 0;

	public Sprite portrait;

	public int currentNode = 0;
	/// <summary>
	/// Stays -1 until LoadConversation reads a page count; Update keeps calling LoadConversation
	/// while it is negative.
	/// </summary>
	public int convLength = -1;

	private ConvNode[] nodes;

	/// <summary>
	/// Set when the player starts interacting with this NPC, so EnterAction fires once per
	/// conversation; cleared on leaving or pausing.
	/// </summary>
	private bool wasTalking = false;

	private bool initialized = false;

	void Start()
	{
		// With useRumor set, Initialize is skipped here, and Update does nothing until it has been
		// called.
		if(!useRumor){
			Initialize();
		}
	}

	public void Initialize(){
		initialized = true;

		gMan = UnitySingletonPersistent<GameManager>.Instance;

		dialogueText = gMan.dialText;
		button1 = gMan.dialButton1;
		b1Text = button1.GetComponentInChildren<Text>();
		button2 = gMan.dialButton2;
		b2Text = button2.GetComponentInChildren<Text>();
		button3 = gMan.dialButton3;
		b3Text = button3.GetComponentInChildren<Text>();
		// The Character comes from this object, or for a non-sign NPC from its parent's children;
		// a sign without its own Character leaves c null.
		if(GetComponent<Character>() != null){
			c = GetComponentInChildren<Character>();
		}
		else if(!sign){
			c = transform.parent.GetComponentInChildren<Character>();
		}
		if(GetComponent<ScriptableDialogue>() != null){
			sd = GetComponent<ScriptableDialogue>();
		}
	}

	private GameManager gMan;

	public void LoadConversation(){
		gMan = UnitySingletonPersistent<GameManager>.Instance;
		if(gMan.dialogueManager != null && gMan.dialogueManager.dialogueList != null){
			foreach(XmlNode node in gMan.dialogueManager.dialogueList){

				// A conversation is matched by the first line of its element's text.
				if(node.InnerText.Split('\n')[0] == convNames[currentConv]){

					XmlNodeList conv = node.ChildNodes;
					// The second child holds the page count, which sizes nodes; more page elements
					// than that would run past the array.
					convLength = int.Parse(conv[1].InnerText);
					nodes = new ConvNode[convLength];
					int count = 0;
					NPCname = "";
					foreach(XmlNode conversation in conv){
						if(conversation.Name == "npcName"){
							NPCname = conversation.InnerText;
							gameObject.name = NPCname;
						}
						if(conversation.Name == "npcSprite"){
							spriteNum = int.Parse(conversation.InnerText);
							if(c != null){
								c.charaNum = spriteNum;
							}
						}
						if(conversation.Name == "page"){
							nodes[count] = new ConvNode();
							foreach(XmlNode page in conversation.ChildNodes){
								if(page.Name == "prompt"){
									nodes[count].prompt = page.InnerText;
								}
								else if(page.Name == "replies"){
									// Replies are split on commas, so a reply's text cannot itself
									// contain a comma.
									nodes[count].replies = page.InnerText.Split(',');
								}

								else if(page.Name == "nodeLinks"){
									// Sized from replies, so nodeLinks must come after replies
									// inside a page and give no more links than replies.
									nodes[count].nodeLinks = new int[nodes[count].replies.Length];
									string[] links = page.InnerText.Split(',');
									for(int i = 0; i < links.Length; i++){
										nodes[count].nodeLinks[i] = int.Parse(links[i]);
									}
								}
							}
							count++;
						}
					}
				}
			}
			if(nodes[currentNode] != null){
				UpdateText();
			}
		}
	}

	void Update()
	{
		if(initialized){
			// portraited counts frames up to 15; then the portrait is taken once and the counter
			// set past 15 so neither branch runs again. Each character owns 24 frames in
			// charFrames, so charaNum 3 gives frame 5 + 72 = 77.
			if(portraited == 15){
				if(GetComponent<Character>() != null){
					portrait = gMan.NPCman.charFrames[5 + GetComponentInChildren<Character>().charaNum * 24];
				}
				else if(!sign){
					portrait = gMan.NPCman.charFrames[5 + transform.parent.GetComponentInChildren<Character>().charaNum * 24];
				}

				portraited = 666;
			}
			else if(portraited < 15){
				portraited++;
			}
			// After five frames the DialogueScript is looked up, or created from the manager's
			// prefab; the else chain does one setup stage per frame.
			if(dialogueInitCounter < 5){
				dialogueInitCounter++;
			}
			else if(dialoguer == null){
				if(GetComponent<Character>() != null && GetComponent<Character>().childSprite.GetComponentInChildren<DialogueScript>() != null){
					dialoguer = GetComponent<Character>().childSprite.GetComponentInChildren<DialogueScript>();
				}
				else if(GetComponentInChildren<DialogueScript>() != null){
					dialoguer = GetComponentInChildren<DialogueScript>();
				}
				else{
					Transform dialoguerIns = Instantiate(GetComponent<Character>().npcMan.dialoguerPrefab);
					dialoguerIns.SetParent(transform, false);
					dialoguer = dialoguerIns.GetComponent<DialogueScript>();
				}
				dialoguer.npcd = this;
			}
			else if(convLength < 0){
				LoadConversation();
			}

			// Only the first interacting frame with this NPC as target fires EnterAction.
			if(gMan.curState == GameManager.GameState.interacting && gMan.closestItem == transform && !wasTalking){
				wasTalking = true;
				if(sd != null){
					sd.EnterAction();
				}
			}

			if(gMan.paused && dialoguer != null && dialoguer.wasTalking){
				dialoguer.Leave();
				wasTalking = false;
			}
		}
	}

	public void GoToNode(int num){
		// -1 ends the conversation; -2 and below open the ware display on page -(num+2), so -2
		// gives page 0 and -3 page 1.
		if(num == -1){
			currentNode = 0;
			dialoguer.wareDisplay = false;
			dialoguer.Leave();
			wasTalking = false;
		}
		else if(num <= -2){
			currentNode = -(num+2);
			dialoguer.wareDisplay = true;
		}
		else{
			dialoguer.wareDisplay = false;
			currentNode = num;
		}
		if(nodes[currentNode] != null){
			UpdateText();
		}
	}

	public void Talk(int buttonNum){
		// The hook sees the raw link code before it is acted on; a button number of -1 only
		// rewinds to page 0.
		if(sd != null && buttonNum != -1){
			sd.TalkAction(nodes[currentNode].nodeLinks[buttonNum]);
		}
		if(buttonNum == -1){
			currentNode = 0;
		} else if(nodes[currentNode].nodeLinks[buttonNum] == -1 || nodes[currentNode].nodeLinks[buttonNum] <= -5){
			if(sd != null){
				sd.LeaveAction(nodes[currentNode].nodeLinks[buttonNum]);
			}
			currentNode = 0;
			dialoguer.wareDisplay = false;
			dialoguer.Leave();
			wasTalking = false;
		}
		else if(nodes[currentNode].nodeLinks[buttonNum] == -2){
			dialoguer.ChangeCost();
			dialoguer.wareDisplay = true;
		}
		else if(nodes[currentNode].nodeLinks[buttonNum] == -3){
			if(dialoguer.trader){
				dialoguer.trader = false;
				dialoguer.ChangeCost();
			}
			gMan.itemManager.PlayUISound(1);

			currentNode = -(nodes[currentNode].nodeLinks[buttonNum] + 2);
			dialoguer.wareDisplay = true;
			gMan.SelectBuyButton();
		}
		else if(nodes[currentNode].nodeLinks[buttonNum] == -4){
			if(!dialoguer.trader){
				dialoguer.trader = true;
				dialoguer.ChangeCost();
			}

			gMan.itemManager.PlayUISound(1);

			currentNode = -(nodes[currentNode].nodeLinks[buttonNum] + 3);
			dialoguer.wareDisplay = true;
		}
		else{
			// An ordinary link moves to that page; on a gamepad the first reply button is selected
			// again for it.
			if(gMan.usingGamepad){
				EventSystem.current.SetSelectedGameObject(gMan.dialButton1.gameObject);
			}
			gMan.itemManager.PlayUISound(2);
			dialoguer.wareDisplay = false;
			currentNode = nodes[currentNode].nodeLinks[buttonNum];
		}
		float sBlend;
		// The voice plays at a spatial blend of 0.2, from the Character's audio, or from
		// alwaysPlaySound when the dialoguer is a screen.
		if(!dialoguer.screen){
			PlayAudioRandomly aud = GetComponent<Character>().aud;
			if(aud != null){
				sBlend = aud.sounds[0].spatialBlend;
				aud.sounds[0].spatialBlend = .2f;
				aud.PlayRandomSound(false);
			}
		}
		else if(alwaysPlaySound != null){
			PlayAudioRandomly aud = alwaysPlaySound;
			sBlend = aud.sounds[0].spatialBlend;
			aud.sounds[0].spatialBlend = .2f;
			aud.PlayRandomSound(false);
		}

		if(nodes[currentNode] != null){
			UpdateText();
		}
	}

	public void UpdateText(){
		// Text is written only while the player is talking to this NPC, since the dialogue UI is
		// shared by every NPC.
		if(gMan.curState == GameManager.GameState.interacting && gMan.closestItem == transform){
			dialogueText.text = nodes[currentNode].prompt;
			if(dialogueText.transform.GetComponent<UItextMarquee>() != null){
				dialogueText.transform.GetComponent<UItextMarquee>().UpdateString();
			}
			// The first reply button is always filled; buttons 2 and 3 are shown only when enough
			// replies exist, otherwise hidden and emptied.
			b1Text.text = nodes[currentNode].replies[0];

			if(nodes[currentNode].replies.Length > 1){
				b2Text.text = nodes[currentNode].replies[1];

				button2.gameObject.SetActive(true);
				button2.interactable = true;
				button2.image.enabled = true;
			}
			else{
				button2.interactable = false;
				button2.image.enabled = false;

				button2.gameObject.SetActive(false);
				b2Text.text = "";
			}



			if(nodes[currentNode].replies.Length > 2){
				b3Text.text = nodes[currentNode].replies[2];

				button3.gameObject.SetActive(true);
				button3.interactable = true;
				button3.image.enabled = true;
			}
			else{
				button3.interactable = false;
				button3.image.enabled = false;

				button3.gameObject.SetActive(false);
				b3Text.text = "";
			}

		}
	}

}
