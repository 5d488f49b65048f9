/*
 * Drives the dialogue system through scripted play and checks what the player sees and what the
 * character scripts are told. It covers the opening line and reply buttons, following a reply to
 * its next line, the voice and sign sounds, portraits, the wares panel with its trader prices, and
 * the rumour each spawned townsperson picks. A Counter component added to a character records
 * every EnterAction call and every leave code, so the tests can count entries and exits without a
 * special scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ConversationTests : Play
{
	/// <summary>
	/// Counts entries in entered and appends each leave code to left in call order; the test reads
	/// both after several conversations.
	/// </summary>
	class Counter : ScriptableDialogue
	{
		public int entered;
		public List<int> left = new List<int>();
		public override void EnterAction() { entered++; }
		public override void LeaveAction(int num) { left.Add(num); }
	}

	/// <summary>
	/// Reads the label of reply button n from the Text in its children, so n runs from 1 to 3.
	/// </summary>
	static string Reply(int n) { return Get<Button>("dialButton" + n).GetComponentInChildren<Text>().text; }

	[Fact]
	public void TalkingFollowsLinksPlaysTheVoiceAndLeavesOnLeaveCodes()
	{
		Load(1, 0);
		Counter counter = GameObject.Find("Ulla").AddComponent<Counter>();
		Do("30");
		Talk("Ulla");
		Assert.Equal(GameManager.GameState.interacting, gm.curState);
		Assert.Equal("Morning! Fine day for the market.", Says);
		Assert.Equal(new[] { "Any news?", "Show me your wares", "Bye" }, new[] { Reply(1), Reply(2), Reply(3) });
		Assert.Equal("characterSheet00_77", Get<NPCdialogue>("Ulla").portrait.name);
		Do("click dialButton1", "3");
		Assert.Equal("The bus runs late tonight.", Says);
		// The followed line offers fewer replies, so the third button is hidden.
		Assert.False(Shown("dialButton3"));
		Assert.Equal(1, Get<Character>("Ulla").aud.sounds.Sum(s => s.playCount));
		// Calling Talk(-1) directly brings back the opening line but, as the later count of 1
		// shows, does not count as a new entry.
		Get<NPCdialogue>("Ulla").Talk(-1);
		Assert.Equal("Morning! Fine day for the market.", Says);
		Do("click dialButton1", "1", "click dialButton1", "1", "click dialButton3", "1");
		Assert.Equal(GameManager.GameState.walking, gm.curState);
		Assert.Equal(1, counter.entered);
		Talk("Ulla", 3);
		// Talking with the third reply passes two leave codes, -5 then -1, in that order, and that
		// talk was the second entry.
		Assert.Equal(new[] { -5, -1 }, counter.left);
		Assert.Equal(2, counter.entered);
		Talk("Ulla");
		// Escape here pauses and leaves the talk while the state stays walking; the second Escape
		// unpauses, so the next Talk is the fourth entry.
		Do("key Escape", "1");
		Assert.True(gm.paused);
		Assert.Equal(GameManager.GameState.walking, gm.curState);
		Do("key Escape", "1");
		Talk("Ulla");
		Assert.Equal(4, counter.entered);
	}

	[Fact]
	public void WaresShowAndPricesChangeOnlyWhenTraderModeFlips()
	{
		Load(1);
		Talk("Ulla", 1, 1);
		Do("key JoystickButton1", "1", "click dialButton1", "1");
		NPCdialogue ulla = Get<NPCdialogue>("Ulla");
		DialogueScript d = ulla.dialoguer;
		Assert.True(d.waresPanel.activeSelf);
		// Prices start at 10 and 4; trader mode halves them to 5 and 2.
		Assert.Equal(new[] { "10", "4" }, d.prices.Select(p => p.text));
		Assert.Equal(1, ulla.currentNode);
		Assert.Equal("Buy", EventSystem.current.currentSelectedGameObject.name);
		Do("click dialButton2", "1");
		Assert.True(d.trader);
		Assert.Equal(new[] { "5", "2" }, d.prices.Select(p => p.text));
		// A sentinel text shows whether a later click rewrote the prices: pressing the mode
		// already chosen leaves it, while flipping back writes 10 again.
		d.prices[0].text = "unchanged";
		Do("click dialButton2", "1");
		Assert.Equal("unchanged", d.prices[0].text);
		Do("click dialButton1", "1");
		Assert.Equal("10", d.prices[0].text);
		Assert.Equal(1, ulla.currentNode);
		d.prices[0].text = "unchanged";
		Do("click dialButton3", "1");
		// Reopening with the second reply shows the wares from node 0, with the prices rewritten
		// over the sentinel.
		Talk("Ulla", 2);
		Assert.True(d.waresPanel.activeSelf);
		Assert.Equal(0, ulla.currentNode);
		Assert.Equal("10", d.prices[0].text);
	}

	[Fact]
	public void SignReadsWithItsOwnSoundAndNoPortrait()
	{
		Load(1);
		Talk("Notice");
		Assert.Equal("TOWN NOTICE: market every day.", Says);
		Do("click dialButton1", "1");
		Assert.Equal("Lost: one skull. Ask the historian.", Says);
		NPCdialogue notice = Get<NPCdialogue>("Notice");
		Assert.Equal(1, notice.alwaysPlaySound.sounds.Sum(s => s.playCount));
		Assert.Null(notice.portrait);
	}

	[Fact]
	public void SpawnedTownsfolkPickARumourAndTalk()
	{
		Load(1);
		Assert.NotEmpty(gm.NPCman.npcList);
		foreach (Character c in gm.NPCman.npcList)
		{
			NPCdialogue d = c.GetComponent<NPCdialogue>();
			// Each spawned character picks one of three rumours, 0 to 2, and that index also
			// becomes its current conversation.
			Assert.InRange(d.randomConv, 0, 2);
			Assert.Equal(d.randomConv, d.currentConv);
			Assert.Equal("Dialoguer(Clone)", d.dialoguer.name);
			// The dialogue object is cloned for each character and parented under it.
			Assert.Same(c.transform, d.dialoguer.transform.parent);
		}
		gm.player.position = gm.NPCman.npcList[0].transform.position;
		Do("key E", "1");
		NPCdialogue talking = gm.closestItem.GetComponent<NPCdialogue>();
		Assert.True(talking.useRumor);
		// Rumour texts in the order of their index, so the spoken line is looked up by
		// currentConv.
		string[] rumours = { "They say the ziggurat opens at night.", "The fortune teller is never wrong.", "Mind your credits near the goon." };
		Assert.Equal(rumours[talking.currentConv], Says);
	}
}
