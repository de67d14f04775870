/*
 * Plays rounds of level 1 and the free level 13 and checks the scores, clocks, cone count, finish
 * rating and what gets saved, mostly by reading GUIText objects through Game.Text. Several tests
 * write the game's statics directly (ConeCount.coneCount, Timer, Out) to reach an edge case
 * without waiting for it. Level starts each round with its own preferences file and returns that
 * file's path, so Game.Saved can show what the round wrote.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static string Level(int level, params string[] prefs)
	{
		var file = Game.Start(prefs);
		Game.ToLevel(level);
		return file;
	}

	[Fact]
	public void ADriftShowsGrowingPointsAndBanksThemWhenItEnds()
	{
		Level(1);
		Game.Do("velocity 10 0 30", "wait 10");
		int early = int.Parse(Game.Text("CurrentPT").Replace(" PT", ""));
		var shown = Game.Do("wait 10", "show");
		Assert.True(int.Parse(Game.Text("CurrentPT").Replace(" PT", "")) > early && early > 0);
		Assert.Matches("text DriftTime: \"Drift: [1-9]", shown);
		float drifted = CurrentPT.Pt;
		Game.Do("velocity 0 0 30", "wait 1");
		Assert.Equal(drifted + " PT", Game.Text("Point"));
		Assert.Equal("", Game.Text("DriftTime"));
		Game.Do("wait 5");
		Assert.Equal("+" + drifted + " PT", Game.Text("CurrentPT"));
	}

	[Fact]
	public void TheDriftCountGrowsByOneMoreEachTickWithABonusEveryFifthTick()
	{
		Level(1);
		Game.Do("velocity 10 0 30");
		var seen = new List<float>();
		while (seen.Count < 10)
		{
			Game.Do("wait 1");
			// A value is recorded only when it is positive and differs from the last one, so waits
			// that leave the count unchanged are skipped; the expected steps are 1, 2, 3, 4, then
			// 10 on the fifth, then 6, 7, 8, 9, then 20 on the tenth, so the fifth and tenth steps
			// each add twice their number.
			if (CurrentPT.Pt > 0f && (seen.Count == 0 || seen[seen.Count - 1] != CurrentPT.Pt))
				seen.Add(CurrentPT.Pt);
		}
		Assert.Equal(new float[] { 1, 3, 6, 10, 20, 26, 33, 41, 50, 70 }, seen);
	}

	[Fact]
	public void TargetPairsAndStoppingInTheFinishBoxPayOncePerPass()
	{
		Level(1);
		// Entering Trig1 then Trig2 pays 3000; the next three pairs, each entered in reverse
		// order, add 15000 to reach 18000, and Trig2 then Trig1 pays another 3000.
		Game.Do("enter Trig1", "enter Trig2", "wait 10");
		Assert.Equal("3000 PT", Game.Text("Point"));
		Assert.Equal("+3000 PT", Game.Text("CurrentPT"));
		Game.Do("enter Trig4", "enter Trig3", "enter Trig6", "enter Trig5", "wait 10");
		Assert.Equal("18000 PT", Game.Text("Point"));
		Game.Do("enter Trig2", "wait 1", "enter Trig1", "wait 10");
		Assert.Equal("21000 PT", Game.Text("Point"));
		// Standing in TriggerFinish pays nothing while the car moves at 10 m/s; once it has
		// stopped, one more stay adds 4000.
		Game.Do("velocity 0 0 10", "enter TriggerFinish", "stay TriggerFinish", "wait 10");
		Assert.Equal("21000 PT", Game.Text("Point"));
		Game.Do("velocity 0 0 0", "wait 1", "stay TriggerFinish", "wait 10");
		Assert.Equal("25000 PT", Game.Text("Point"));
	}

	[Fact]
	public void EachConeHitLowersTheCountAndNoneLeftFails()
	{
		Level(1);
		for (int i = 0; i < 5; i++)
			Game.Do("enter Cone");
		Assert.Equal("1", Game.Text("ConeCount"));
		Assert.False(EndGame.fail);
		var shown = Game.Do("enter Cone", "wait 1", "show");
		Assert.Contains("text ConeCount: \"0\" red", shown);
		Assert.True(EndGame.fail);
	}

	[Fact]
	public void FinishAfterTheCheckpointsRatesUnlocksAndSavesThePoints()
	{
		var prefs = Level(1);
		Game.Do("enter Trig1", "enter Trig2", "enter Finish", "wait 5");
		Assert.False(EndGame.finish);
		// Finish counts only after Cont1 to Cont3 have been passed; the rating of 3 unlocks level
		// 2, and both driftAccess and the new dPt total are written to the file.
		Game.Do("enter Cont1", "enter Cont2", "enter Cont3", "enter Finish", "wait 10");
		Assert.True(EndGame.finish);
		Assert.True(VehicleControl.brake);
		Assert.Equal(3, EndGame.score);
		Assert.Equal(2, EndGame.access);
		Assert.Contains("driftAccess\tint\t2", Game.Saved(prefs));
		Assert.Contains("dPt\tfloat\t4000", Game.Saved(prefs));
		Game.Do("tap butMainMenu");
		Assert.Equal(0, Engine.loadedLevel);
		Assert.Equal("4000 PT", Game.Text("Pt"));
	}

	/// <summary>
	/// The checkpoints are passed first, then the cones and the time are set directly; the seconds
	/// are split into the clock's two fields, so 62 gives tm 1 and ts 2.
	/// </summary>
	static int Rate(int cones, int seconds, int access, int level = 1)
	{
		Level(level, "driftAccess int " + access);
		Game.Do("enter Cont1", "enter Cont2", "enter Cont3");
		ConeCount.coneCount = cones;
		Timer.tm = seconds / 60;
		Timer.ts = seconds % 60;
		Game.Do("enter Finish", "wait 1");
		return EndGame.score;
	}

	[Fact]
	public void TheRatingFollowsConesAndSecondsAndUnlocksOnlyTheNextLevel()
	{
		// Six cones with 6 s left rate 3, with 5 s the rating drops to 2, four cones with 4 s rate
		// 1, and one cone with 2 s rates 0. From access 1, a rating of 3 unlocks level 2 while a
		// rating of 1 leaves access at 1; access 3 survives a replay of level 1, and level 6 at
		// access 6 unlocks 7.
		Assert.Equal(3, Rate(6, 6, 1));
		Assert.Equal(2, EndGame.access);
		Assert.Equal(2, Rate(6, 5, 1));
		Assert.Equal(2, Rate(4, 5, 1));
		Assert.Equal(1, Rate(4, 4, 1));
		Assert.Equal(1, EndGame.access);
		Assert.Equal(0, Rate(1, 2, 1));
		Assert.Equal(3, Rate(6, 6, 3));
		Assert.Equal(3, EndGame.access);
		Assert.Equal(3, Rate(5, 62, 6, 6));
		Assert.Equal(7, EndGame.access);
	}

	[Fact]
	public void TheClockCountsDownToARedFailExceptOnFreeLevels()
	{
		Level(1);
		Game.Do("wait 60");
		Assert.Equal("0 min 19 s.", Game.Text("Timer"));
		Game.Do("wait 1000");
		Assert.Contains("text Timer: \"0 min 0 s.\" red", Game.Show());
		Assert.True(EndGame.fail);

		Level(13);
		Game.Do("wait 60");
		Assert.Equal("-", Game.Text("Timer"));
	}

	[Fact]
	public void TheClockBorrowsAMinute()
	{
		Level(1);
		// Taking one second off 1 min 0 s must borrow a minute and read 0 min 59 s.
		Timer.tm = 1;
		Timer.ts = 0;
		Game.Do("wait 55");
		Assert.Equal("0 min 59 s.", Game.Text("Timer"));
	}

	[Fact]
	public void AFailedRunFreezesClearsThePointsAndOffersRestartOrMenu()
	{
		Level(1);
		Game.Do("enter Trig1", "enter Trig2", "wait 2");
		for (int i = 0; i < 6; i++)
			Game.Do("enter Cone");
		var shown = Game.Do("wait 1", "show");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("text Fail: \"FAIL!\" red", shown);
		Assert.Contains("text Point: \"0 PT\" white", shown);
		Game.Do("tap butRestart", "wait 2");
		Assert.Equal(6, Engine.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(EndGame.fail);
		Assert.Equal("6", Game.Text("ConeCount"));
		// 1100 waits run the new round's clock out, which brings back the fail screen whose
		// butMainMenu leads to scene 0.
		Game.Do("wait 1100", "tap butMainMenu");
		Assert.Equal(0, Engine.loadedLevel);
	}

	[Fact]
	public void OffTheRoadTheOutTextCountsTenths()
	{
		Level(1);
		Game.Do("position 0 -1 0", "wait 75");
		Assert.StartsWith("Out: 0 min 1 sec", Game.Text("Out"));
	}

	[Fact]
	public void TheOutCountCarriesIntoSecondsAndMinutes()
	{
		Level(1);
		Game.Do("position 0 -1 0");
		// One tenth past 59 s and 9 tenths must carry into a full minute, giving 1 min 0 sec 0.
		Out.ts = 59;
		Out.tms = 9;
		Game.Do("wait 5");
		Assert.Equal("Out: 1 min 0 sec   0", Game.Text("Out"));
	}

	[Fact]
	public void PauseFreezesTimeAndSoundsWithResumeMusicMoreAndRestart()
	{
		Level(1);
		var music = Game.Obj("music").GetComponent<AudioSource>();
		Game.Do("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Game.Obj("Car").GetComponent<AudioSource>().isPlaying);
		string clock = Game.Text("Timer");
		Game.Do("wait 100", "tap butMusicOff", "tap butResume", "wait 1");
		Assert.Equal(clock, Game.Text("Timer"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Game.Obj("Car").GetComponent<AudioSource>().isPlaying);
		Assert.False(music.isPlaying);

		Game.Do("tap pause", "wait 1");
		Assert.True(Pause.pause);
		int counter = PlayerPrefs.GetInt("Leadbolt");
		Game.Do("tap butMore");
		Assert.NotEqual(counter, PlayerPrefs.GetInt("Leadbolt"));
		Game.Do("tap butRestart");
		Assert.Equal(5, Engine.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseBanksTheRoundsPointsOnlyOnFreeLevels()
	{
		Level(1);
		// A career round's points are not banked: the menu still shows 1000, the same total a
		// fresh start shows in the shop.
		Game.Do("enter Trig1", "enter Trig2", "wait 2", "key Escape", "tap butMainMenu");
		Assert.Equal("1000 PT", Game.Text("Pt"));

		var prefs = Level(13);
		Game.Do("enter Trig1", "enter Trig2", "wait 2", "key Escape", "tap butRestart", "wait 2");
		Assert.Equal("0 PT", Game.Text("Point"));
		Game.Do("enter Trig1", "enter Trig2", "wait 2", "key Escape", "tap butMainMenu");
		Assert.Equal("7000 PT", Game.Text("Pt"));
		Assert.Contains("dPt\tfloat\t7000", Game.Saved(prefs));
	}
}
