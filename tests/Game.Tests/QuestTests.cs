/*
 * Follows the quest characters through their conversations: meeting flags, the historian's
 * tablet-piece exchange, Slimy's statuette trade, Rhiande's bus ride and the ziggurat door, the
 * adventurers who buy the skull, the skull's two exits, and quest conversations coming back after
 * the town reloads. Store places an item in the chest and Pocket places one in the inventory. This
 * lets the tests check that a quest counts items in either place and removes them from both.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests : Play
{
	/// <summary>
	/// Setting the sixth SpawnItem argument to true sends the item to the chest.
	/// </summary>
	static Transform Store(int index) { return gm.itemManager.SpawnItem("itemSheet_" + index, Vector3.zero, false, false, false, true); }

	[Fact]
	public void TalkingToQuestCharactersMarksThemMet()
	{
		Load(1);
		foreach (string who in new[] { "Aata", "Heather", "Historian", "Rhiande", "Slimy" }) Talk(who, 1);
		// The Historian's flag is qOrloqq, not a name of its own.
		Assert.True(gm.qAata && gm.qHeather && gm.qOrloqq && gm.qRhiande && gm.qSlimy);
	}

	[Fact]
	public void HistorianTakesTheTabletPiecesAndGivesTheKey()
	{
		Load(1);
		NPCdialogue historian = Get<NPCdialogue>("Historian");
		// Two talks without the pieces leave the historian at conversation 1.
		Talk("Historian", 1);
		Talk("Historian", 1);
		Assert.Equal(1, historian.currentConv);
		// Two pieces in the pockets and one in the chest are enough: the next talk takes all three
		// from both lists, raises questProgress to 1 and moves to conversation 2.
		Pocket(222);
		Pocket(223);
		Store(224);
		Talk("Historian");
		Assert.Equal(2, historian.currentConv);
		Assert.Equal("The tablet is whole again! Take this key.", Says);
		Assert.Empty(gm.invItems);
		Assert.Empty(gm.chestItems);
		Assert.Equal(1, gm.questProgress);
		// After the reply the game is back to walking, and the skull key shows in the item view
		// only on the following step; questConvs[2] records 3.
		Do("click dialButton1", "6");
		Assert.Equal(GameManager.GameState.walking, gm.curState);
		Do("1");
		Assert.Equal(GameManager.GameState.interacting, gm.curState);
		Assert.Equal("skull key", gm.itemName.text);
		Assert.Equal(3, gm.questConvs[2]);
	}

	[Fact]
	public void SlimyTradesTheStatuetteAndSleepsForGood()
	{
		Load(1);
		NPCdialogue slimy = Get<NPCdialogue>("Slimy");
		Talk("Slimy", 1);
		Pocket(1);
		Talk("Slimy", 1);
		// Holding item 1 moves Slimy to conversation 2, and dropping it from the inventory sends
		// Slimy back to 1, so the conversation tracks the current pockets.
		Assert.Equal(2, slimy.currentConv);
		Do("goto Notice", "key Tab", "1", "click Inv0", "1", "click Drop", "1");
		Talk("Slimy", 1);
		Assert.Equal(1, slimy.currentConv);
		Pocket(122);
		Talk("Slimy");
		Assert.Equal("My statuette! Take this in return.", Says);
		Assert.Empty(gm.invItems);
		// After the trade, Slimy's wakeTime is pushed to 2000 and the character can no longer be
		// talked to or collided with.
		Assert.Equal(2000, slimy.GetComponent<Character>().wakeTime);
		Assert.False(slimy.GetComponent<Character>().interactable);
		Assert.False(slimy.GetComponent<Collider>().enabled);
		Do("click dialButton1", "8");
		Assert.Equal("tablet piece 2", gm.itemName.text);
		Assert.True(gm.steamSc.achievements[4].achieved);
		Assert.Equal(4, gm.questConvs[1]);
	}

	[Fact]
	public void RhiandeTakesTheBusAndOpensTheZigguratDoor()
	{
		Load(1);
		// Storing items 102 to 110 in the chest puts Rhiande on conversation 2 with a wakeTime of
		// 0.67.
		for (int i = 102; i <= 110; i++) Store(i);
		NPCdialogue rhiande = Get<NPCdialogue>("Rhiande");
		Character chara = rhiande.GetComponent<Character>();
		Talk("Rhiande");
		Assert.Equal(2, rhiande.currentConv);
		Assert.Equal(0.67f, chara.wakeTime);
		Do("click dialButton1", "2");
		Assert.True(chara.onBus);
		Assert.Equal(3, rhiande.currentConv);
		Assert.Equal(new Vector3(-85.9f, 16.041f, -80f), rhiande.transform.position);

		// A time of 0.7, just past that wakeTime, lets the next talk open the ziggurat door, which
		// rises by 4 on y.
		gm.timeNum = 0.7f;
		Transform door = GameObject.Find("ZigDoor").transform;
		Vector3 shut = door.position;
		Do("1");
		Talk("Rhiande");
		Do("200");
		Assert.Equal(shut + new Vector3(0, 4, 0), door.position);
		Do("click dialButton1", "1");
		Talk("Rhiande", 1);
		Assert.False(chara.interactable);
		Assert.False(rhiande.GetComponent<Collider>().enabled);
		Assert.Equal(4, gm.questConvs[0]);
		// Forcing conversation 5 pushes wakeTime to 2000 on the next step.
		rhiande.currentConv = 5;
		Do("1");
		Assert.Equal(2000, chara.wakeTime);
	}

	[Theory]
	[InlineData("AliYaga", 366, 141)]
	[InlineData("Technus", 177, 137)]
	[InlineData("Vehva", 0, 29)]
	public void AdventurerTakesTheSkullForTheirPrice(string who, int price, int chosen)
	{
		Load(1);
		// Each adventurer starts despawned; the test raises questProgress to 1 before talking.
		Assert.True(Get<Character>(who).despawned);
		gm.questProgress = 1;
		Pocket(221);
		// Vehva's price is 0, so only the skull key is pocketed and credits end at 50 instead of
		// 950.
		if (price > 0) Pocket(price);
		Do("2");
		Talk(who);
		Assert.EndsWith("and the skull key? I'll take the skull!", Says);
		Do("click dialButton1", "1");
		Assert.Empty(gm.invItems);
		Assert.Equal(price > 0 ? 950 : 50, gm.municipalCredits);
		// The skull is reparented to the chosen adventurer and placed at its position, and
		// chosenAdventurer takes the row's value.
		Assert.Same(GameObject.Find(who).transform, gm.skull.parent);
		Assert.Equal(gm.skull.parent.position, gm.skull.position);
		Assert.True(gm.steamSc.achievements[7].achieved);
		Assert.Equal(chosen, gm.chosenAdventurer);
	}

	[Theory]
	[InlineData(1, "SkullDoorExit", true)]
	[InlineData(2, "SkullCeilExit", false)]
	public void SkullLeavesByTheDoorOrTheCeiling(int reply, string exit, bool adventure)
	{
		Load(1);
		Talk("Skull", reply);
		SkullQuest skull = Get<SkullQuest>("Skull");
		// Reply 1 sends the skull out by the door with adventure set, while reply 2 sends it up
		// through the ceiling without it; the collider is turned off either way.
		Assert.Same(GameObject.Find(exit).transform, skull.transform.parent);
		Assert.Equal(adventure, skull.adventure);
		Assert.False(skull.GetComponent<Collider>().enabled);
		Assert.Equal(reply == 1 ? "Out by the door, then!" : "Up through the ceiling!", Says);
	}

	[Fact]
	public void QuestConversationsComeBackWhenTheTownIsLoadedAgain()
	{
		Load(1);
		gm.questProgress = 1;
		gm.municipalCredits = 0;
		Do("2");
		string[] quest = { "Historian", "Slimy", "Rhiande", "AliYaga", "Technus", "Vehva" };
		foreach (string who in quest) Talk(who, 1);
		Do("level 1", "30");
		// After reloading, every quest character is back at conversation 1, and the historian
		// offers a single reply with the other two buttons hidden.
		Assert.All(quest, who => Assert.Equal(1, Get<NPCdialogue>(who).currentConv));
		Talk("Historian");
		Assert.Equal("Bring me the three tablet pieces.", Says);
		Assert.Equal("I will", gm.dialButton1.GetComponentInChildren<UnityEngine.UI.Text>().text);
		Assert.False(Shown("dialButton2") || Shown("dialButton3"));
	}
}
