/*
 * Checks that gameManager.saveGame and continueGame carry every saved static across, both directly
 * and through the menu's erase-data path. Wipe zeroes the statics between saving and loading, so
 * only the save can bring the values back.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveTests : Game
{
	/// <summary>
	/// The nine upgrade tables that the save must carry.
	/// </summary>
	static int[][] Tables() => new[] { gameManager.propsBC, gameManager.propsSMG, gameManager.propsShotgun, gameManager.propsSC, gameManager.propsRL, gameManager.propsLaser, gameManager.propsTL, gameManager.propsRbemp, gameManager.propsBonus };

	static void Wipe()
	{
		gameManager.cash = 0;
		gameManager.onda = 0;
		gameManager.equipedArmor = 0;
		Array.Clear(gameManager.acquiredGuns);
		Array.Clear(gameManager.equipedGuns);
		foreach (int[] table in Tables())
			Array.Clear(table);
	}

	[Fact]
	public void ContinueRestoresEverySavedValue()
	{
		int[] acquired = { 1, 4, 2, 1, 1, 3, 0, 1, 1, 0, 1 };
		int[] equiped = { 3, 7, 1, -1, 5, -1 };
		acquired.CopyTo(gameManager.acquiredGuns, 0);
		equiped.CopyTo(gameManager.equipedGuns, 0);
		gameManager.cash = 12345;
		gameManager.onda = 17;
		gameManager.equipedArmor = 2;
		int[][] tables = Tables();
		// Each entry gets (t + i) % 6, so each table holds a different pattern. For example, table
		// 2 at index 3 holds 5.
		for (int t = 0; t < tables.Length; t++)
			for (int i = 0; i < tables[t].Length; i++)
				tables[t][i] = (t + i) % 6;
		gameManager.saveGame();
		Wipe();

		gameManager.continueGame();

		Assert.Equal(12345, gameManager.cash);
		Assert.Equal(17, gameManager.onda);
		Assert.Equal(2, gameManager.equipedArmor);
		Assert.Equal(acquired, gameManager.acquiredGuns);
		Assert.Equal(equiped, gameManager.equipedGuns);
		// tables holds the arrays from before the load, so this check expects continueGame to fill
		// those same arrays.
		for (int t = 0; t < tables.Length; t++)
			for (int i = 0; i < tables[t].Length; i++)
				Assert.Equal((t + i) % 6, tables[t][i]);
	}

	[Fact]
	public void EraseDataThenContinueGivesAFreshGame()
	{
		gameManager.cash = 900;
		gameManager.onda = 5;
		gameManager.acquiredGuns[4] = 1;
		gameManager.propsRL[2] = 3;
		gameManager.saveGame();
		ToMenu();
		Press("options");
		Press("confirmClearData");
		// Erase is clicked once the confirm panel has settled. Continuing after that starts a new
		// game.
		Click("eraseData");

		Click("continueGame");

		// A fresh game owns items 0 and 8 and has gun 0 in slot 0.
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0 }, gameManager.acquiredGuns);
		Assert.Equal(new[] { 0, -1, -1, -1, -1, -1 }, gameManager.equipedGuns);
		Assert.All(Tables(), table => Assert.All(table, level => Assert.Equal(0, level)));
		Assert.Equal(0, gameManager.cash + gameManager.onda + gameManager.equipedArmor);
		// The hangar loads about a second after continuing.
		Engine.Run(1.1f);
		Assert.Equal("hangar", Application.loadedLevelName);
	}
}
