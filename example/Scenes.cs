// The host's part: builds the scenes a Unity scene file would hold, with the fields a designer
// sets in the Inspector, runs the player's input lines and reads what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Register has to run before the first SceneManager.LoadScene. After that, Command and Changes
/// take turns, and each Changes call is measured against the map that the previous call stored.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Town sets this before its first Npc call, so each Character built there gets that scene's
	/// NPCmanager. Npc reads whichever value was set last.
	/// </summary>
	static NPCmanager npcMan;
	/// <summary>
	/// Screen lines from the last Changes call, keyed by label. It starts empty, so the first call
	/// reports every line.
	/// </summary>
	static Dictionary<string, string> shown = new Dictionary<string, string>();

	public static void Register()
	{
		// Indices 0 and 1 are the only ones the level command accepts, and Program loads 0 first.
		Host.Scene(0, Title);
		Host.Scene(1, Town);
	}

	// A number runs that many frames; "key NAME" presses a key for the next frame; "click NAME"
	// clicks a button; "goto NAME" puts the player beside an object; "level N" loads a scene;
	// "set NAME VALUE" sets a GameManager field as the Inspector would; "quality N" the quality level.
	public static void Command(string line)
	{
		// With a limit of 2, the argument keeps its spaces: "set luck 5" gives "set" and "luck 5".
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		// This lookup runs for every command, but only click and goto use it.
		GameObject named = GameObject.Find(arg);
		// A number is checked before any word. "3" runs three frames, and a negative number runs
		// none.
		if (int.TryParse(words[0], out int frames))
			for (int i = 0; i < frames; i++) Host.Frame();
		else if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key))
			Host.Press(key);
		else if (words[0] == "click" && named != null && named.GetComponent<Button>() != null)
		{
			// The message is printed whenever Host.Click returns false.
			if (!Host.Click(named.GetComponent<Button>())) Console.WriteLine(arg + " can't be clicked now");
		}
		else if (words[0] == "goto" && named != null && GameManager.Instance.player != null)
			GameManager.Instance.player.position = named.transform.position + new Vector3(0.5f, 0, 0);
		else if (words[0] == "level" && int.TryParse(arg, out int level) && level >= 0 && level <= 1)
			SceneManager.LoadScene(level);
		else if (words[0] == "set" && arg.Contains(' ') && typeof(GameManager).GetField(arg.Split(' ')[0]) is System.Reflection.FieldInfo field && new[] { typeof(bool), typeof(int), typeof(float) }.Contains(field.FieldType))
			field.SetValue(GameManager.Instance, Convert.ChangeType(arg.Split(' ')[1], field.FieldType, CultureInfo.InvariantCulture));
		else if (words[0] == "quality" && int.TryParse(arg, out int quality))
			QualitySettings.SetQualityLevel(quality);
		else if (line.Trim() != "")
			Console.WriteLine("? " + line + " (a number, key NAME, click NAME, goto NAME, level N, set NAME VALUE or quality N)");
	}

	// The lines of what the screen shows that changed since the last call.
	public static string Changes()
	{
		Dictionary<string, string> now = Screen();
		// Only keys in the new map are checked. A line whose value differs or that was missing
		// last time is reported, and a key that disappears prints nothing.
		string changed = string.Concat(now.Where(p => !shown.TryGetValue(p.Key, out string was) || was != p.Value).Select(p => p.Key + ": " + p.Value + "\n"));
		// The whole map is replaced, so the next call compares against what was just reported.
		shown = now;
		return changed;
	}

	// The town's screens that GameManager shows now.
	public static string Screens()
	{
		GameManager gm = GameManager.Instance;
		// Canvas object names are listed in the order dialogue, item view, inventory, chest.
		// DefaultIfEmpty gives "none" when no canvas is enabled.
		return string.Join(", ", new[] { gm.dialogueCanvas, gm.itemCanvas, gm.invCanvas, gm.chestCanvas }.Where(c => c.enabled).Select(c => c.name).DefaultIfEmpty("none"));
	}

	/// <summary>
	/// The title lines are added only while a MenuEventHandler exists, and the town lines only
	/// while GameManager has a player. The "screens" line is always present.
	/// </summary>
	static Dictionary<string, string> Screen()
	{
		Dictionary<string, string> s = new Dictionary<string, string>();
		MenuEventHandler menu = UnityEngine.Object.FindObjectOfType(typeof(MenuEventHandler)) as MenuEventHandler;
		if (menu != null)
		{
			// GameObject.Find returns only active objects, so "hidden" covers both an inactive
			// object and a missing one.
			foreach (string name in new[] { "mainScreenHolder", "Continue", "Start", "Hint", "hintScreenHolder", "bebPanel", "splash0", "splash1" })
				s[name] = GameObject.Find(name) != null ? "shown" : "hidden";
			// This is the alpha of logo0, the first child of splash0, which Title creates at 0. It
			// reads "0.00" until something fades it in.
			s["logos"] = menu.splash0.transform.GetChild(0).GetComponent<Image>().color.a.ToString("F2");
			s["menu"] = menu.GetComponent<Canvas>().enabled ? "shown" : "hidden";
			s["loading screen"] = menu.lc.enabled ? "shown, " + menu.backText.text : "hidden";
			s["colour overlay"] = menu.colorOver.transition ? "on" : "off";
			s["blur"] = menu.bl.enabled ? menu.bl.iterations + " iterations" : "off";
			GameObject selected = EventSystem.current.currentSelectedGameObject;
			s["selected"] = selected != null ? selected.name : "none";
			// The exposed parameter is read by its name, "vol".
			menu.allMusic.GetFloat("vol", out float vol);
			s["vol"] = vol.ToString("F0") + (menu.music.isPlaying ? ", music playing" : "");
		}
		GameManager gm = GameManager.Instance;
		s["screens"] = Screens();
		// The title scene has no Player object, so the town lines stop here.
		if (gm.player == null) return s;
		s["state"] = gm.curState + (gm.paused ? ", paused" : "");
		s["says"] = gm.dialText.text;
		// Only active reply buttons are listed, each by the label child that Btn made for it.
		s["replies"] = string.Join(" | ", new[] { gm.dialButton1, gm.dialButton2, gm.dialButton3 }.Where(b => b.gameObject.activeSelf).Select(b => b.GetComponentInChildren<Text>().text));
		NPCdialogue talking = gm.closestItem != null ? gm.closestItem.GetComponent<NPCdialogue>() : null;
		DialogueScript d = talking != null ? talking.dialoguer : null;
		// wares[i] is paired with prices[i]. Town builds prices from wares, so the two arrays have
		// the same length. The line reads "hidden" unless the NPC being faced has a dialoguer with
		// its wares panel active.
		s["wares"] = d != null && d.waresPanel != null && d.waresPanel.activeSelf ? string.Join(", ", d.wares.Select((w, i) => w + " " + d.prices[i].text)) : "hidden";
		s["item view"] = gm.itemName.text + ": " + gm.itemText.text + " (" + gm.eatButtonText.text + ")";
		s["inventory"] = string.Join(", ", gm.invItems.Select(t => t.name));
		s["chest"] = string.Join(", ", gm.chestItems.Select(t => t.name));
		s["credits"] = gm.municipalCredits.ToString("F0");
		s["luck"] = gm.luck.ToString("F0");
		s["incinerator charges"] = gm.incineratorCharges.ToString();
		s["mugRisk"] = gm.mugRisk.ToString("F3");
		s["muggedTimer"] = gm.muggedTimer.ToString("F0");
		s["questProgress"] = gm.questProgress.ToString();
		// The five flags map in order to the names, so qOrloqq shows as "Historian". Unset flags
		// give "" and are filtered out.
		s["met"] = string.Join(" ", new[] { gm.qAata, gm.qHeather, gm.qOrloqq, gm.qRhiande, gm.qSlimy }.Select((met, i) => met ? new[] { "Aata", "Heather", "Historian", "Rhiande", "Slimy" }[i] : "").Where(n => n != ""));
		s["chosenAdventurer"] = gm.chosenAdventurer.ToString();
		// SkullTransfer parents the skull to its target. The line shows that parent's name, or the
		// world position while it has no parent.
		s["skull"] = gm.skull.parent != null ? "with " + gm.skull.parent.name : "at " + gm.skull.position;
		s["achievements"] = string.Join(" ", gm.steamSc.achievements.Where(a => a.achieved).Select(a => a.id));
		s["time"] = gm.timeNum.ToString("F2");
		s["townsfolk"] = gm.NPCman.npcList.Count(c => c.gameObject.activeSelf) + " shown of " + gm.NPCman.npcList.Count;
		// ShopSign, ShapeGoal and Rhiande must be active, because GameObject.Find skips inactive
		// objects.
		s["shop sign"] = GameObject.Find("ShopSign").GetComponent<Text>().text;
		ShapeGoalTemp goal = GameObject.Find("ShapeGoal").GetComponent<ShapeGoalTemp>();
		s["shape goal"] = (goal.found ? "found" : "not found") + ", height " + goal.transform.position.y.ToString("F2") + (goal.GetComponent<Light>().enabled ? ", lit, alpha " + goal.GetComponent<Renderer>().material.color.a.ToString("F1") : "");
		s["ziggurat door"] = "height " + gm.zigDoor.position.y.ToString("F2");
		s["Rhiande"] = "at " + GameObject.Find("Rhiande").transform.position;
		return s;
	}

	/// <summary>
	/// The parent is set first and the position after, so x, y and z are always world coordinates.
	/// This is why Npc passes its own x and z again for the sprite child.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The Image gives the button a graphic. A null onClick adds no listener. The child label
	/// defaults to the button's name, and GetComponentInChildren&lt;Text&gt; later reads it.
	/// </summary>
	static Button Btn(string name, Transform parent, Action onClick, string label = null)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Image>();
		Button b = g.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		Label(name + " label", g.transform, label ?? name);
		return b;
	}

	static AudioSource Sound(string name, Transform parent) { return Obj(name, parent).AddComponent<AudioSource>(); }

	/// <summary>
	/// Two child AudioSources, name0 and name1, from which PlayRandomSound picks one.
	/// </summary>
	static PlayAudioRandomly Sounds(string name, Transform parent)
	{
		PlayAudioRandomly p = Obj(name, parent).AddComponent<PlayAudioRandomly>();
		p.sounds = new[] { Sound(name + "0", p.transform), Sound(name + "1", p.transform) };
		return p;
	}

	// The persistent GameManager with its managers and UI; both scenes hold it, and the one that
	// came first stays.
	static GameManager Manager()
	{
		GameObject g = Obj("GameManager");
		Transform t = g.transform;
		GameManager gm = g.AddComponent<GameManager>();
		// Starting money and burn charges. Burning an item lowers incineratorCharges by one.
		gm.municipalCredits = 950;
		gm.incineratorCharges = 3;
		ItemManager im = gm.itemManager = g.AddComponent<ItemManager>();
		im.infoAsset = Resources.Load<TextAsset>("itemInfo");
		im.menuCancel = Sound("menuCancel", t);
		im.menuHover = Sound("menuHover", t);
		im.menuConfirm = Sound("menuConfirm", t);
		im.pickUp = Sound("pickUp", t);
		im.pocket = Sound("pocket", t);
		im.eat = Sound("eat", t);
		im.burnAudio = Sounds("burn", t);
		im.cashRegister = Sounds("cashRegister", t);
		gm.dialogueManager = g.AddComponent<DialogueManager>();
		gm.dialogueManager.dialogueAsset = Resources.Load<TextAsset>("dialogue");
		gm.steamSc = g.AddComponent<SteamScript>();
		// UIEventHandler sits on the same object, and the button listeners below call it.
		UIEventHandler ui = g.AddComponent<UIEventHandler>();

		// Each screen under a Canvas of its own, hidden until GameManager shows it.
		Transform talk = (gm.dialogueCanvas = ScreenCanvas("dialogue", t)).transform;
		Transform view = (gm.itemCanvas = ScreenCanvas("item view", t)).transform;
		Transform inv = (gm.invCanvas = ScreenCanvas("inventory", t)).transform;
		Transform chest = (gm.chestCanvas = ScreenCanvas("chest", t)).transform;
		gm.dialText = Label("dialText", talk);
		// Each reply button passes its index, 0 to 2, to TalkButton.
		gm.dialButton1 = Btn("dialButton1", talk, () => ui.TalkButton(0));
		gm.dialButton2 = Btn("dialButton2", talk, () => ui.TalkButton(1));
		gm.dialButton3 = Btn("dialButton3", talk, () => ui.TalkButton(2));
		// Buy has no listener. SelectBuyButton only selects it for gamepad players.
		gm.buyButton = Btn("Buy", talk, null);
		gm.itemPreview = Obj("itemPreview", view).AddComponent<Image>();
		gm.itemName = Label("itemName", view);
		gm.itemText = Label("itemText", view);
		ui.keepButton = Btn("Keep", view, ui.KeepButton);
		ui.eatButton = Btn("Eat", view, ui.EatButton);
		// This is the Text child of the Eat button, so Screen's item view line shows the Eat
		// button's label.
		gm.eatButtonText = ui.eatButton.GetComponentInChildren<Text>();
		ui.incinerateButton = Btn("Burn", view, ui.BurnButton);
		Btn("Drop", view, ui.DropButton);
		for (int i = 0; i < 9; i++)
		{
			// A fresh copy is made on each pass. Without it, every lambda would capture the same
			// loop variable and see its final value, 9.
			int slot = i;
			Btn("Inv" + i, inv, () => ui.InvSelect(slot));
		}
		// 21 chest slots, each moving slot i into the inventory.
		for (int i = 0; i < 21; i++)
		{
			int slot = i;
			Btn("Chest" + i, chest, () => ui.ChestToInv(slot));
		}
		Btn("Close", inv, ui.CloseInv);
		return gm;
	}

	static Canvas ScreenCanvas(string name, Transform parent)
	{
		Canvas c = Obj(name, parent).AddComponent<Canvas>();
		// The canvas starts hidden. GameManager.Update enables it only in the state that uses it.
		c.enabled = false;
		return c;
	}

	static void Title()
	{
		// Manager runs first, so GameManager exists before the menu objects.
		Manager();
		GameObject camera = Obj("Camera");
		Blur blur = camera.AddComponent<Blur>();
		// The blur starts off, so Screen reports "blur: off" until it is enabled.
		blur.enabled = false;
		GameObject loading = Obj("LoadingCanvas");
		Canvas lc = loading.AddComponent<Canvas>();
		lc.enabled = false;

		GameObject g = Obj("MenuCanvas");
		g.AddComponent<Canvas>();
		MenuEventHandler m = g.AddComponent<MenuEventHandler>();
		m.lc = lc;
		m.bl = blur;
		m.colorOver = camera.AddComponent<ColorOverlay>();
		m.backText = Label("backText", loading.transform);
		m.allMusic = new AudioMixer("vol");
		m.music = Sound("music", g.transform);
		m.mainScreenHolder = Obj("mainScreenHolder", g.transform);
		m.continueButton = Btn("Continue", m.mainScreenHolder.transform, null);
		// Start calls ActivateLoadingScreen with no argument, while Goddess passes true. Continue
		// has no listener.
		m.startButton = Btn("Start", m.mainScreenHolder.transform, () => m.ActivateLoadingScreen());
		m.hintButton = Btn("Hint", m.mainScreenHolder.transform, m.ToggleHintScreen).gameObject;
		m.hintScreenHolder = Obj("hintScreenHolder", g.transform);
		// The hint screen starts inactive. Hint and Back both call ToggleHintScreen.
		m.hintScreenHolder.SetActive(false);
		Label("hints", m.hintScreenHolder.transform, "Talk to everyone. Keep what shines. Pray at the shrines.");
		m.backButton = Btn("Back", m.hintScreenHolder.transform, m.ToggleHintScreen).gameObject;
		// bebPanel has no parent, so it sits outside MenuCanvas.
		GameObject panel = Obj("bebPanel");
		m.beb = Btn("beb", panel.transform, null);
		Btn("Goddess", panel.transform, () => m.ActivateLoadingScreen(true));
		m.splash0 = Obj("splash0", g.transform);
		m.splash1 = Obj("splash1", g.transform);
		Obj("logo0", m.splash0.transform).AddComponent<Image>().color = new Color(1, 1, 1, 0);
		Obj("logo1", m.splash1.transform).AddComponent<Image>().color = new Color(1, 1, 1, 0);
	}

	/// <summary>
	/// NPCs stand at y 1 with a SphereCollider, so Act's OverlapSphere around the player can find
	/// them. The sprite child shares their position.
	/// </summary>
	static GameObject Npc(string name, float x, float z, params string[] convNames)
	{
		GameObject g = Obj(name, null, x, 1, z);
		g.AddComponent<SphereCollider>();
		Character c = g.AddComponent<Character>();
		c.childSprite = Obj("sprite", g.transform, x, 1, z).transform;
		c.childSprite.gameObject.AddComponent<SpriteRenderer>();
		c.aud = Sounds("voice", g.transform);
		c.npcMan = npcMan;
		g.AddComponent<NPCdialogue>().convNames.AddRange(convNames);
		return g;
	}

	/// <summary>
	/// For example, Convs("rumour", 3) gives rumour0, rumour1, rumour2.
	/// </summary>
	static string[] Convs(string stem, int count) { return Enumerable.Range(0, count).Select(i => stem + i).ToArray(); }

	static void Town()
	{
		GameManager gm = Manager();
		GameObject player = Obj("Player", null, 0, 1, -5);
		player.layer = LayerMask.NameToLayer("Player");
		player.AddComponent<SphereCollider>().radius = 0.3f;
		// The box is centred at y -0.5 with height 1, so its top is at y 0. A downward ray from
		// GetGroundPosition lands at y 0 anywhere on it within 100 of the origin.
		Obj("Ground", null, 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
		// The roof is centred at y 4 with height 0.5, so its top is at 4.25. It covers spawn1 at
		// (30,0,30), where a downward cast hits the roof before the ground.
		Obj("Roof", null, 30, 4, 30).AddComponent<BoxCollider>().size = new Vector3(8, 0.5f, 8);

		GameObject manager = Obj("NPCmanager");
		// npcMan is assigned here, before the Npc calls below copy it into their Characters.
		npcMan = manager.AddComponent<NPCmanager>();
		npcMan.maxCharsPerSpawnPoint = 8;
		npcMan.spawnPositions = new[] { Obj("spawn0", manager.transform, 20, 0, 20).transform, Obj("spawn1", manager.transform, 30, 0, 30).transform, Obj("spawn2", manager.transform, -20, 0, 25).transform };
		npcMan.introSpawnPositions = new[] { Obj("introSpawn0", manager.transform, 10, 0, 20).transform, Obj("introSpawn1", manager.transform, -10, 0, 20).transform };
		GameObject dialoguer = Obj("Dialoguer");
		DialogueScript ds = dialoguer.AddComponent<DialogueScript>();
		ds.waresPanel = Obj("Wares", dialoguer.transform);
		// The panel starts inactive. DialogueScript.Update shows it only while its NPC is being
		// talked to with wareDisplay set.
		ds.waresPanel.SetActive(false);
		ds.wares = new[] { "itemSheet_20", "itemSheet_21" };
		// One price label is made per ware, so the indices line up for ChangeCost and Screen.
		ds.prices = ds.wares.Select(w => Label(w + " price", ds.waresPanel.transform)).ToArray();
		npcMan.dialoguerPrefab = Host.Prefab(dialoguer).transform;
		GameObject townsfolk = Npc("Townsfolk", 0, 0, Convs("rumour", 3));
		// With useRumor set, Character.Start picks one of the three rumour conversations at
		// random.
		townsfolk.GetComponent<NPCdialogue>().useRumor = true;
		npcMan.NPCprefab = Host.Prefab(townsfolk).transform;

		// NPCs stand 3 units apart on x, in a row at z 0 and a second at z 4. After goto, only the
		// named one is within reach.
		Npc("Ulla", 3, 0, "market");
		Npc("Aata", 6, 0, "aata0").AddComponent<Aata>();
		Npc("Heather", 9, 0, "heather0").AddComponent<Heather>();
		Npc("Historian", 12, 0, Convs("historian", 4)).AddComponent<Historian>();
		Npc("Slimy", 15, 0, Convs("slimy", 5)).AddComponent<Perv>();
		Npc("Rhiande", 18, 0, Convs("rhiande", 6)).AddComponent<Necresse>();
		Npc("AliYaga", 21, 0, Convs("aliyaga", 4)).AddComponent<AliYaga>();
		Npc("Technus", 24, 0, Convs("technus", 4)).AddComponent<Technus>();
		Npc("Vehva", 27, 0, Convs("vehva", 4)).AddComponent<Vehva>();
		Npc("Fortune", 3, 4, "fortune").AddComponent<NecresseShop>();
		Npc("Goon", 6, 4, "goon").AddComponent<ScarfGoon>();
		Npc("Lender", 9, 4, "lender").AddComponent<MoneyLender>();
		SkullQuest skull = Npc("Skull", 12, 4, "skull").AddComponent<SkullQuest>();
		skull.outDoor = Obj("SkullDoorExit", null, 0, 0, 50).transform;
		skull.outCeil = Obj("SkullCeilExit", null, 12, 20, 4).transform;
		// ZigDoor starts at y 2. OpenZigDoor raises it to y 6, which Screen reports as "height
		// 6.00".
		Obj("ZigDoor", null, 40, 2, 0);
		// Nine shrines at x 0, 4, …, 32 along z -10, all sharing the "shrine" conversation.
		for (int i = 0; i < 9; i++) Npc("Shrine" + i, i * 4, -10, "shrine").AddComponent<Shrine>();
		// A sign: no character, a screen for its speech bubble, and its own sound.
		GameObject sign = Obj("Notice", null, 0, 1, 4);
		sign.AddComponent<SphereCollider>();
		NPCdialogue notice = sign.AddComponent<NPCdialogue>();
		notice.sign = true;
		notice.convNames.Add("notice");
		notice.alwaysPlaySound = Sounds("chime", sign.transform);
		// The screen has no wares, so its DialogueScript.Start skips ChangeCost.
		Obj("screen", sign.transform, 0, 2, 4).AddComponent<DialogueScript>().screen = true;

		GameObject chest = Obj("Chest", null, -4, 0.5f, 0);
		// The "chest" tag is what Act checks to open the inventory screen and show chestCanvas.
		chest.tag = "chest";
		chest.AddComponent<BoxCollider>();
		Obj("shelf2", null, -6, 0, 0).AddComponent<ShelfScript>();
		// Items lying about in a row, the quest items among them.
		int[] lying = { 3, 5, 8, 12, 222, 223, 224, 122, 177, 366, 102, 103, 104, 105, 106, 107, 108, 109, 110, 123, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39 };
		// Each item is named "itemSheet_" plus its number, the form ItemInfo reads. There are 30
		// of them, from x -4 (i 0) down to x -62 (i 29), 2 apart at z 12.
		for (int i = 0; i < lying.Length; i++) gm.itemManager.SpawnItem("itemSheet_" + lying[i], new Vector3(-4 - 2 * i, 0, 12));

		Text marquee = Obj("ShopSign", null, 2, 3, -3).AddComponent<Text>();
		// The trailing space is part of the text that Screen reports as the shop sign.
		marquee.text = "FRESH BREAD TODAY ";
		marquee.gameObject.AddComponent<UItextMarquee>();
		GameObject goal = Obj("ShapeGoal", null, -10, 2, -8);
		goal.AddComponent<MeshRenderer>();
		goal.AddComponent<Light>();
		ShapeGoalTemp shape = goal.AddComponent<ShapeGoalTemp>();
		shape.startCol = new Color(1, 0.5f, 0);
		shape.endCol = new Color(0.2f, 0.2f, 0.6f);
		shape.indicator = Obj("GoalIndicator", null, -10, 0, -8).transform;
		shape.indicator.gameObject.AddComponent<MeshRenderer>();
		Obj("Statue", null, 5, 1, -8).AddComponent<LookAtTarget>().target = player.transform;
		Obj("PlayerShadow", null, 0, 0.01f, -5).AddComponent<followPlayer>().target = player.transform;
		Obj("Windmill", null, -15, 5, 5).AddComponent<spinInCircles>().speed = 90;
		GameObject boat = Obj("Boat", null, -30, 0, 0);
		// The buoy is a child of the boat and is marked movable. The standalone Wave uses period
		// 1.
		oceanSwell buoy = Obj("Buoy", boat.transform, -30, 0, 0).AddComponent<oceanSwell>();
		buoy.movable = true;
		buoy.period = 1.5f;
		Obj("Wave", null, -32, 0, 0).AddComponent<oceanSwell>().period = 1;
		GameObject markers = Obj("EditorMarkers");
		markers.AddComponent<MeshRenderer>();
		markers.AddComponent<HideOnGameStart>();
		Obj("Marker", Obj("MarkerGroup", markers.transform).transform).AddComponent<MeshRenderer>();
		GameObject node = Obj("Node0", null, 10, 0, -15);
		// Node1 is a child of Node0. Both go on the Node layer with trigger colliders.
		GameObject nextNode = Obj("Node1", node.transform, 20, 0, -15);
		foreach (GameObject n in new[] { node, nextNode })
		{
			n.layer = LayerMask.NameToLayer("Node");
			n.AddComponent<SphereCollider>().isTrigger = true;
			n.AddComponent<PathNodeScript>();
			n.AddComponent<PathNodeEditorPreview>();
		}
		Obj("Walker", null, 12, 0, -12).AddComponent<NPCMovement>().speed = 2;
		Obj("Weather").AddComponent<FogColorDensity>();
	}
}
