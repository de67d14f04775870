/*
 * Walks the menus from the shop and checks which scene each tap loads and which career levels
 * open. Start is called again before each case, so only that case's preferences decide which
 * levels are unlocked.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ModeSelectOpensFreeRaceAndBack()
	{
		Game.Start();
		Game.Do("tap butRace", "tap free");
		Assert.Equal(2, Engine.loadedLevel);
		Game.Do("tap back", "tap race");
		Assert.Equal(3, Engine.loadedLevel);
		Game.Do("tap back", "tap back");
		Assert.Equal(0, Engine.loadedLevel);
	}

	[Fact]
	public void CareerLevelsStartOnlyWhenUnlocked()
	{
		Game.Start("driftAccess int 8");
		Game.Do("tap butRace", "tap race", "tap lvl6");
		Assert.Equal(5, Engine.loadedLevel);
		Assert.Equal(6, LevelMenu.Lvl);

		Game.Start();
		Game.Do("tap butRace", "tap race");
		// Splitting Show's text on "picture lockLvl" and subtracting one counts the locked icons:
		// 5 on the first page when nothing is saved.
		Assert.Equal(5, Game.Show().Split("picture lockLvl").Length - 1);
		Game.Do("tap lvl2");
		Assert.Equal(3, Engine.loadedLevel);

		Game.Start("driftAccess int 8");
		Game.Do("tap butRace", "tap race", "tap next");
		Assert.Equal(4, Engine.loadedLevel);
		Assert.Equal(4, Game.Show().Split("picture lockLvl").Length - 1);
		Game.Do("tap lvl9");
		Assert.Equal(4, Engine.loadedLevel);
		Game.Do("tap prev", "tap next", "tap lvl8");
		Assert.Equal(5, Engine.loadedLevel);
		Assert.Equal(8, LevelMenu.Lvl);
	}

	[Fact]
	public void FreeLevelsStartThirteenToFifteen()
	{
		Game.Start();
		// The free levels follow the career ones: lvl3 here is level 15, whose scene after the
		// wait is 15 + 5 = 20.
		Game.Do("tap butRace", "tap free", "tap lvl3");
		Assert.Equal(15, LevelMenu.Lvl);
		Game.Do("wait 2");
		Assert.Equal(20, Engine.loadedLevel);
	}

	[Fact]
	public void LoadingShowsTheLevelAndLoadsItsScene()
	{
		Game.Start("driftAccess int 8");
		Game.Do("tap butRace", "tap race", "tap next", "tap lvl7");
		Assert.Contains("text Lvl: \"07\" red", Game.Show());
		Game.Do("wait 2");
		Assert.Equal(12, Engine.loadedLevel);
	}
}
