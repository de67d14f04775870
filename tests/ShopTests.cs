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
}
