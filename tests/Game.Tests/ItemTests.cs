/*
 * Checks item handling: the item sheet lookup, spawning items on the ground, into view, into
 * pockets or into the chest with their count caps, and the item view's Keep, Eat, Burn and Drop
 * buttons with the luck and charge changes they bring. It also covers moving items between
 * inventory and chest, which screens show in each game state, and the UI sound codes. Fill adds
 * spawned items straight to a list, bypassing the caps SpawnItem keeps, so a test can make the
 * pockets or chest full at will.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : Play
{
	/// <summary>
	/// Appends count spawned itemSheet_20 items to the given list; the chest test shows they are
	/// named "lantern".
	/// </summary>
	static void Fill(System.Collections.Generic.List<Transform> items, int count)
	{
		for (int i = 0; i < count; i++) items.Add(gm.itemManager.SpawnItem("itemSheet_20", Vector3.zero));
	}

	[Fact]
	public void ItemSheetLoadsEveryItemByIndex()
	{
		Load(1, 1);
		ItemManager im = gm.itemManager;
		// The sheet yields 373 keys; GetFilename returns the bare index by default and a
		// "t"-prefixed key when its second argument is false, the same form itemPropertiesList is
		// keyed by.
		Assert.Equal(373, im.itemTableKeys.Count);
		Assert.Equal("12", im.GetFilename("itemSheet_12"));
		Assert.Equal("t12", im.GetFilename("itemSheet_12", false));
		Assert.True(((ItemManager.ItemProperties)im.itemPropertiesList["t3"]).edible);
	}

	[Fact]
	public void SpawnItemLaysGivesPocketsAndStoresWithinCaps()
	{
		Load(1);
		Transform lying = gm.itemManager.SpawnItem("itemSheet_5", new Vector3(1, 0, 1));
		Assert.Equal("itemSheet_5", lying.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(LayerMask.NameToLayer("Item"), lying.gameObject.layer);
		Assert.True(lying.GetComponent<SphereCollider>().isTrigger);
		// Passing true as the third argument opens the item view, putting the game into
		// interacting.
		gm.itemManager.SpawnItem("itemSheet_3", Vector3.zero, true);
		Assert.Equal(GameManager.GameState.interacting, gm.curState);
		Assert.Equal("apple core: Still a bite left.", gm.itemName.text + ": " + gm.itemText.text);
		// Seven pocketed items leave five in the inventory, and 22 stored items (sixth argument
		// true) leave twenty in the chest, so both lists are capped.
		for (int i = 0; i < 7; i++) Pocket(20);
		Assert.Equal(5, gm.invItems.Count);
		for (int i = 0; i < 22; i++) gm.itemManager.SpawnItem("itemSheet_21", Vector3.zero, false, false, false, true);
		Assert.Equal(20, gm.chestItems.Count);
		Do("1");
		// Replace takes on the sprite and edible flag of itemSheet_3, so the lying item becomes
		// edible.
		gm.itemManager.Replace(lying.GetComponent<ItemInfo>(), "itemSheet_3");
		Assert.Equal("itemSheet_3", lying.GetComponent<ItemInfo>().sp.name);
		Assert.True(lying.GetComponent<ItemInfo>().edible);
	}

	[Fact]
	public void PickedUpItemIsKeptEatenBurnedOrDropped()
	{
		Load(1);
		Do("goto old newspaper", "key E", "1");
		Assert.Equal("old newspaper", gm.itemName.text);
		Assert.Equal(1, gm.itemManager.pickUp.playCount);
		Assert.False(Get<Button>("Eat").interactable);
		Assert.Equal("can't eat", gm.eatButtonText.text);
		Do("click Keep", "1");
		Assert.Equal("old newspaper", gm.invItems.Single().name);
		Assert.Equal(1, gm.itemManager.pocket.playCount);
		// A kept item stays as an object in the inventory list with its renderer turned off.
		Assert.False(gm.invItems[0].GetComponent<Renderer>().enabled);

		Do("goto apple core", "key E", "1", "click Eat", "1");
		// Eating the apple core leaves luck at 6; burning the bun later leaves luck at 8 and
		// incineratorCharges at 2.
		Assert.Equal(6, gm.luck);
		Assert.False(Shown("apple core"));
		Do("goto tablet piece 1", "key E", "1");
		Assert.False(Get<Button>("Burn").interactable);
		Do("click Drop", "1");
		// Drop places the item at the player's position.
		Assert.Equal(gm.player.position, GameObject.Find("tablet piece 1").transform.position);
		Do("goto mouldy bun", "key E", "1", "click Burn", "1");
		Assert.Equal(8, gm.luck);
		Assert.Equal(2, gm.incineratorCharges);
		Assert.Equal(GameManager.GameState.walking, gm.curState);

		// With charges at zero and the pockets filled past their cap, the view offers neither Burn
		// nor Keep.
		gm.incineratorCharges = 0;
		Fill(gm.invItems, 8);
		Do("goto trash 12", "key E", "1");
		Assert.False(Get<Button>("Burn").interactable);
		Assert.False(Get<Button>("Keep").interactable);
	}

	[Fact]
	public void TabOpensTheInventoryAndASlotLiftsItsItem()
	{
		Load(1);
		Pocket(5);
		Do("key Tab", "1");
		Assert.Equal(GameManager.GameState.inventoryScreen, gm.curState);
		// Clicking a slot lifts its item out of the inventory into the item view, emptying the
		// list.
		Do("click Inv0", "1");
		Assert.Equal(GameManager.GameState.interacting, gm.curState);
		Assert.Equal("old newspaper", gm.itemName.text);
		Assert.Empty(gm.invItems);
	}

	[Fact]
	public void EachScreenShowsInItsStateAndAHiddenOneTakesNoClick()
	{
		Load(0, 1);
		Do("click Keep", "level 1", "30", "click Keep");
		// Scenes.Screens names the shown screens, "none" while walking; each later step opens one
		// screen, and the last shows the inventory and chest together.
		Assert.Equal("none", Scenes.Screens());
		Talk("Ulla");
		Assert.Equal("dialogue", Scenes.Screens());
		Do("click dialButton3", "1", "goto apple core", "key E", "1", "click dialButton1");
		Assert.Equal("item view", Scenes.Screens());
		Do("click Keep", "key Tab", "1");
		Assert.Equal("inventory", Scenes.Screens());
		Do("click Close", "goto Chest", "key E", "1");
		Assert.Equal("inventory, chest", Scenes.Screens());
	}

	[Fact]
	public void ChestTakesAndGivesBackSwappingWhenFull()
	{
		Load(1);
		// shelf2's chosed flag is set so the test can see that taking from the chest clears it.
		Get<ShelfScript>("shelf2").chosed = true;
		Pocket(5);
		Do("goto Chest", "key E", "1");
		Assert.Equal(GameManager.GameState.inventoryScreen, gm.curState);
		Do("click Inv0");
		Assert.Equal("old newspaper", gm.chestItems.Single().name);
		Do("click Chest0");
		Assert.Equal("old newspaper", gm.invItems.Single().name);
		Assert.False(Get<ShelfScript>("shelf2").chosed);

		Fill(gm.chestItems, 21);
		// The chest holds 21, beyond its cap, so putting the newspaper in swaps it with a lantern,
		// which goes to the inventory while the newspaper lands at the chest's end.
		Do("1", "click Inv0");
		Assert.Equal("lantern", gm.invItems.Single().name);
		Assert.Equal("old newspaper", gm.chestItems.Last().name);
		Fill(gm.invItems, 8);
		// With nine in the inventory, taking the newspaper from chest slot 20 also swaps, keeping
		// the counts at 9 and 21.
		Do("1", "click Chest20");
		Assert.Equal("old newspaper", gm.invItems.Last().name);
		Assert.Equal(9, gm.invItems.Count);
		Assert.Equal(21, gm.chestItems.Count);
	}

	[Fact]
	public void UISoundsPlayEachCodeAndHoverIsMutedWithAGamepad()
	{
		Load(1);
		ItemManager im = gm.itemManager;
		// Plays each code from 0 to 7 once; six codes use a single source, and two use grouped
		// sources that each play exactly one clip.
		for (int code = 0; code < 8; code++) im.PlayUISound(code);
		AudioSource[] plain = { im.menuCancel, im.menuConfirm, im.menuHover, im.eat, im.pickUp, im.pocket };
		Assert.All(plain, s => Assert.Equal(1, s.playCount));
		Assert.Equal(1, im.burnAudio.sounds.Sum(s => s.playCount));
		Assert.Equal(1, im.cashRegister.sounds.Sum(s => s.playCount));
		// After a gamepad button, hover code 2 plays nothing, so its count stays at 1.
		Do("key JoystickButton1", "1");
		im.PlayUISound(2);
		Assert.Equal(1, im.menuHover.playCount);
	}
}
