/*
 * Drives the shop scene: browsing the six cars, buying with saved points, the More counter, the
 * race and exit buttons, and reloading saved progress. Point totals come from the preferences
 * handed to Game.Start, and a fresh start shows 1000 PT. Game.Saved reads the preferences file to
 * check what each action has already written to it.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void NextAndPreviousCarShowThatCarAndItsFigures()
	{
		var prefs = Game.Start();
		var shown = Game.Do("tap NextCar", "show");
		Assert.Contains("text Accel: \"118\" white", shown);
		Assert.Contains("text MaxSpeed: \"168 km/h\" white", shown);
		Assert.Contains("text Drift1: \"54\" white", shown);
		Assert.Contains("text Cost: \"15000 PT\" white", shown);
		Assert.Contains("text Pt: \"1000 PT\" white", shown);
		Assert.True(Game.Obj("vehicle2").active);
		Assert.False(Game.Obj("vehicle1").active);
		Assert.Contains("Car\tint\t2", Game.Saved(prefs));
		Game.Do("tap PreviousCar");
		Assert.Equal("-", Game.Text("Cost"));
		Assert.True(Game.Obj("vehicle1").active);
	}

	[Fact]
	public void BuyTakesTheCostOnceAndOnlyWithEnoughPoints()
	{
		var prefs = Game.Start("dPt float 20000");
		Game.Do("tap NextCar", "tap NextCar");
		// Car 3 costs 100000, so with 20000 points the buy button shows as butBuyN and tapping it
		// changes nothing.
		Assert.Contains("picture butBuyN", Game.Show());
		Game.Do("tap butBuyN");
		Assert.Equal("20000 PT", Game.Text("Pt"));
		Assert.Equal("100000 PT", Game.Text("Cost"));

		Game.Do("tap PreviousCar", "tap butBuy");
		Assert.Equal("5000 PT", Game.Text("Pt"));
		Assert.Equal("-", Game.Text("Cost"));
		Assert.Contains("dPt\tfloat\t5000", Game.Saved(prefs));
		Assert.Contains("dBuy2\tint\t1", Game.Saved(prefs));
		Assert.Contains("picture butRace", Game.Show());
		// Tapping this screen point must open scene 1, the same mode select that butRace opens in
		// the next test.
		Game.Do("tap 857 626");
		Assert.Equal(1, Engine.loadedLevel);
		Assert.Equal(5000f, Pt.totalPt);
	}

	[Fact]
	public void RaceOpensModeSelectMoreStepsTheCounterAndExitQuits()
	{
		Game.Start();
		// A fresh start reads 2 here; More steps the counter to 3 and then wraps it to 1.
		Assert.Equal(2, PlayerPrefs.GetInt("Leadbolt"));
		Game.Do("tap butMore");
		Assert.Equal(3, PlayerPrefs.GetInt("Leadbolt"));
		Game.Do("tap butMore");
		Assert.Equal(1, PlayerPrefs.GetInt("Leadbolt"));
		Game.Do("tap butRace");
		Assert.Equal(1, Engine.loadedLevel);
		Game.Do("tap back", "tap butExit");
		Assert.True(Example.Player.Done);
	}

	[Fact]
	public void SavedProgressComesBackAtTheNextStart()
	{
		var prefs = Game.Start("dPt float 20000", "driftAccess int 4");
		Game.Do("tap NextCar", "tap butBuy");
		// Restart rereads the same file, unlike Start, which makes a new one, so the bought car 2
		// stays both chosen and owned.
		Game.Restart(prefs);
		Assert.Equal("5000 PT", Game.Text("Pt"));
		Assert.Equal("118", Game.Text("Accel"));
		Assert.Equal("-", Game.Text("Cost"));
		Assert.Equal(4, EndGame.access);
	}

	[Fact]
	public void TheCarStaysWithinOneToSix()
	{
		Game.Start();
		Game.Do("tap PreviousCar");
		Assert.Equal(1, VehicleControl.car);
		// PreviousCar at car 1 and NextCar past car 6 both keep the choice within range.
		for (int i = 0; i < 7; i++)
			Game.Do("tap NextCar");
		Assert.Equal(6, VehicleControl.car);
		Assert.Equal("124", Game.Text("Accel"));
		Assert.True(Game.Obj("vehicle6").active);
	}

	[Fact]
	public void ThePlatformTurns()
	{
		Game.Start();
		float before = Game.Obj("Platform").transform.eulerAngles.y;
		Game.Do("wait 40");
		Assert.InRange(Game.Obj("Platform").transform.eulerAngles.y - before, 8f, 12f);
	}
}
