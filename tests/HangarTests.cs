/*
 * Drives the hangar scene by clicks on named objects, then checks gameManager's statics and the
 * hangar's texts, meters and mounted models. Most tests put a known loadout into the statics with
 * Owning and then call ToHangar, which saves it and continues into the hangar, so the scene is
 * built from that save. Hangar is found again on every use, so it follows a reloaded hangar scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HangarTests : Game
{
	static hangarManager Hangar => Find("hangar").GetComponent<hangarManager>();

	/// <summary>A new game's loadout at wave 24, where the shop shows every item, owning what is listed once each.</summary>
	static void Owning(int cash, params int[] guns)
	{
		// Only slot 0 holds a gun, gun 0. A value of -1 marks an empty slot, as the equip test
		// shows when a slot is cleared.
		new[] { 0, -1, -1, -1, -1, -1 }.CopyTo(gameManager.equipedGuns, 0);
		gameManager.acquiredGuns[0] = 1;
		gameManager.acquiredGuns[8] = 1;
		gameManager.onda = 24;
		gameManager.cash = cash;
		foreach (int gun in guns)
			gameManager.acquiredGuns[gun] = 1;
	}

	/// <summary>
	/// Counts the meters that show the hangar's on material, whatever their number.
	/// </summary>
	static int Lit(GameObject[] meters) => meters.Count(meter => meter.renderer.sharedMaterial == Hangar.matOn);

	/// <summary>The model on a mount, once the frame has ended and a replaced one is gone.</summary>
	static string Mounted(int slot)
	{
		Engine.Step();
		return Find("mount" + slot).transform.Cast<Transform>().Single().name;
	}

	[Fact]
	public void ContinueOpensTheHangarWithTheSavedGame()
	{
		Owning(7777, 3);
		gameManager.equipedGuns[0] = 3;
		ToHangar();
		Assert.Equal("7777", Text("xp"));
		Assert.True(Find("guns/3").active);
		// A gun that isn't owned has no entry in the equipment list at all.
		Assert.Null(Program.Find("guns/4"));
		Assert.Equal("superCannon(Clone)", Mounted(0));
		// An empty slot shows no icon.
		Assert.Null(Program.Find("slots/1/slot icon"));
	}

	[Fact]
	public void SelectingAnItemShowsItsValuesCostsAndMeters()
	{
		Owning(0, 1);
		// Index 1 is the clip-size row. Level 3 lights three clip meters, while damage, left at 0,
		// lights none.
		gameManager.propsSMG[1] = 3;
		ToHangar();
		Click("shopItems/1");
		Assert.Equal("52 /4", Text("clipSize value"));
		Assert.Equal("1000xp", Text("clipSize cost"));
		Assert.Equal(3, Lit(Hangar.metersClipSize));
		Assert.Equal(0, Lit(Hangar.metersDamage));
		Assert.Equal("shop smg(Clone)", Find("display").transform.Cast<Transform>().Single().name);
		Click("shopItems/3");
		// Choosing an item that isn't owned hides the stats and clears the meters.
		Assert.False(Hangar.statsGroup.active);
		Assert.Equal(0, Lit(Hangar.metersClipSize));
	}

	[Fact]
	public void BuyingChargesTheItemsPriceOnlyWhenTheXpIsThere()
	{
		Owning(6000);
		ToHangar();
		Click("shopItems/3");
		// Item 3 costs 5000, so 6000 leaves 1000. That is below item 4's price, so the second buy
		// changes neither cash nor ownership.
		Click("buy");
		Assert.Equal(1, gameManager.acquiredGuns[3]);
		Assert.Equal("1000", Text("xp"));
		Assert.True(Hangar.statsGroup.active);
		Click("shopItems/4");
		Click("buy");
		Assert.Equal(0, gameManager.acquiredGuns[4]);
		Assert.Equal(1000, gameManager.cash);
	}

	[Fact]
	public void NothingIsBoughtOrUpgradedWithNoItemChosen()
	{
		Owning(20000);
		ToHangar();
		// With no item chosen, the upgrade buttons aren't active.
		Assert.Null(Program.Find("damagePlus"));
		Click("shopItems/4");
		// A second click on the same item deselects it, so the buy button goes. Item 12 does the
		// same for the bonus row.
		Click("shopItems/4");
		Assert.Null(Program.Find("buy"));
		Click("shopItems/12");
		Click("shopItems/12");
		Assert.Null(Program.Find("bonusPlus"));
	}

	[Fact]
	public void AMultiCopyGunStopsAtFourOnBothCounters()
	{
		Owning(10000);
		ToHangar();
		Click("shopItems/1");
		for (int i = 0; i < 5; i++)
			Click("buy");
		Assert.Equal(4, gameManager.acquiredGuns[1]);
		Assert.Equal(6000, gameManager.cash);
		Assert.Equal("4", Text("1/count"));
		// Every third counter entry, starting at index 0, is checked, and both of those read 4.
		Assert.Equal(new[] { "4", "4" }, Hangar.qtdWeaponsIcon.Where((count, i) => i % 3 == 0).Select(count => count.text));
	}

	[Fact]
	public void OwningEveryItemIsSubmittedToThePage()
	{
		// Owning already marks items 0 and 8. Buying item 10 completes the set, and the stat is
		// sent only then.
		Owning(20000, 1, 2, 3, 4, 5, 6, 7, 9);
		ToHangar();
		Click("shopItems/10");
		Assert.DoesNotContain(Page.calls, call => call.Contains("WeaponMaster"));
		Click("buy");
		Assert.Contains("kongregate.stats.submit(\"WeaponMaster\", 1)", Page.calls);
	}

	[Fact]
	public void EachUpgradeChargesItsPriceLightsAMeterAndStopsAtFive()
	{
		Owning(100000, 4);
		ToHangar();
		Click("shopItems/4");
		string[] rows = { "damage", "clipSize", "fireRate", "reload", "special" };
		// The five first-level prices add up to 24000.
		int[] prices = { 4000, 5000, 5000, 6000, 4000 };
		GameObject[][] meters = { Hangar.metersDamage, Hangar.metersClipSize, Hangar.metersFireRate, Hangar.metersReload, Hangar.metersSpecial };
		for (int row = 0; row < 5; row++)
		{
			int cash = gameManager.cash;
			Click(rows[row] + "Plus");
			Assert.Equal(cash - prices[row], gameManager.cash);
			Assert.Equal(1, gameManager.propsRL[row]);
			Assert.Equal(1, Lit(meters[row]));
		}
		for (int i = 0; i < 5; i++)
			Click("damagePlus");
		Assert.Equal(5, gameManager.propsRL[0]);
		Assert.Equal(5, Lit(Hangar.metersDamage));
		// After level 1, four more damage upgrades take 16000 and the fifth click is refused at
		// level 5: 100000 - 24000 - 16000 = 60000.
		Assert.Equal(100000 - 24000 - 4 * 4000, gameManager.cash);
		Click("shopItems/11");
		Click("bonusPlus");
		Assert.Equal(1, gameManager.propsBonus[0]);
		Assert.Equal(1, Lit(Hangar.metersBonus));
		// Bonus level 1 costs 1000: 100000 - 40000 - 1000 = 59000.
		Assert.Equal(100000 - 40000 - 1000, gameManager.cash);
	}

	[Fact]
	public void GunsFitOnlyTheirSlotsWhenOwnedAndAsOftenAsOwned()
	{
		Owning(0, 3, 4, 10);
		gameManager.acquiredGuns[1] = 2;
		ToHangar();
		Press("equipment");
		// The equipment view is the hangar slid left past x = -7.
		Assert.True(Hangar.transform.position.x < -7);
		Click("slots/0");
		// Gun 4 doesn't fit slot 0, so slot 0 keeps gun 0.
		Click("guns/4");
		Click("equip");
		Assert.Equal(0, gameManager.equipedGuns[0]);
		Click("guns/3");
		Click("equip");
		Assert.Equal(3, gameManager.equipedGuns[0]);
		Assert.Equal("superCannon(Clone)", Mounted(0));
		// Gun 6 is chosen by message because an unowned gun has no list entry. Equipping it is
		// refused.
		Hangar.SendMessage("setArma", 6);
		Click("equip");
		Assert.Equal(3, gameManager.equipedGuns[0]);
		Click("guns/1");
		// Only two copies of gun 1 are owned, so slots 2 and 3 take it and slot 4 stays empty.
		for (int slot = 2; slot < 5; slot++)
		{
			Click("slots/" + slot);
			Click("equip");
		}
		Assert.Equal(new[] { 3, -1, 1, 1, -1, -1 }, gameManager.equipedGuns);
		// Item 10 sets the drone's armor and material, not a gun slot.
		Click("guns/10");
		Click("equip");
		Assert.Equal(2, gameManager.equipedArmor);
		Assert.Equal(Hangar.materialsArmor[2], Hangar.droneRenderer.sharedMaterial);
		// Choosing item 10 with slot 3 selected empties that slot, its mount and its icon.
		Click("slots/3");
		Click("guns/10");
		Click("equip");
		Assert.Equal(-1, gameManager.equipedGuns[3]);
		Engine.Step();
		Assert.Empty(Find("mount3").transform.Cast<Transform>());
		Assert.Null(Program.Find("3/slot icon"));
	}

	[Fact]
	public void ShopIconsAreHiddenByTheWaveReached()
	{
		ToHangar();
		// At the starting wave only items 0 and 8 are shown.
		int[] hidden = { 1, 2, 3, 4, 5, 6, 7, 9, 10, 11, 12, 13 };
		for (int item = 0; item < 14; item++)
			Assert.Equal(!hidden.Contains(item), Hangar.iconShopEquips[item].active);
		gameManager.onda = 24;
		Application.LoadLevel("hangar");
		Engine.Run(0.5f);
		Assert.All(Hangar.iconShopEquips, icon => Assert.True(icon.active));
		gameManager.onda = 0;
		// With the gc preference set, every item shows even at wave 0.
		PlayerPrefs.SetInt("gc", 1);
		Application.LoadLevel("hangar");
		Engine.Run(0.5f);
		Assert.All(Hangar.iconShopEquips, icon => Assert.True(icon.active));
	}

	[Fact]
	public void SavedHangarComesBackAfterARestart()
	{
		Owning(3000);
		ToHangar();
		Click("shopItems/0");
		Click("damagePlus");
		Click("save");
		// Restart clears the statics but keeps the save file, so only saved values can come back.
		Restart();
		ToMenu();
		Click("continueGame");
		// The cash of 3000 - 300 shows that item 0's first damage upgrade costs 300.
		Assert.Equal(2700, gameManager.cash);
		Assert.Equal(1, gameManager.propsBC[0]);
		Assert.Equal(24, gameManager.onda);
		Assert.Equal(new[] { 0, -1, -1, -1, -1, -1 }, gameManager.equipedGuns);
	}
}
