/*
 * Drives the car on level 1 through Game's text commands and checks what the game sets on the
 * car's wheels, gearbox, lights, sounds, drift flag and camera. Level1 runs first in each test and
 * puts every static back to its first value, so no test sees another's gear or drift state. Wheel
 * indexes follow Game.Wheels: 0 and 1 are the front wheels, 2 and 3 the back ones.
 */
using System;
using UnityEngine;
using Xunit;

public class DrivingTests
{
	static void Level1()
	{
		Game.Start();
		Game.ToLevel(1);
	}

	[Fact]
	public void ThrottleBrakeAndGearsDriveTheBackWheels()
	{
		Level1();
		var wheels = Game.Wheels;
		// At 20 m/s the wheel stub reports 20 / (2π · 0.5) · 60 ≈ 382 rpm, and 40 waits of
		// throttle must drive only the back wheels and shift into second.
		Game.Do("velocity 0 0 20", "press accel 40");
		Assert.True(wheels[2].motorTorque > 0f && wheels[3].motorTorque > 0f);
		Assert.Equal(0f, wheels[0].motorTorque);
		Assert.Equal(1f, wheels[2].brakeTorque);
		Assert.Equal(2, Game.Car.currentGear);
		Assert.True(Game.Obj("Car").audio.pitch > 1f);
		Game.Do("wait 30");
		Assert.Equal(0f, wheels[2].motorTorque);
		Game.Do("axis Vertical 1", "wait 20");
		Assert.True(wheels[2].motorTorque > 0f);

		Game.Do("axis Vertical 0", "press brake 10");
		Assert.All(wheels, w => Assert.Equal(2000f, w.brakeTorque));
		Assert.Equal(8f, Game.Obj("Spotlight").GetComponent<Light>().intensity);
		Assert.True(Game.Obj("brakeLightL").GetComponent<Light>().intensity > 4f);
		Assert.True(Game.Obj("WheelParticle").GetComponent<ParticleEmitter>().emit);
		Assert.True(Game.Obj("WheelParticle").audio.isPlaying);

		// Once stopped, the gearbox falls back to first by itself, even after page up forced
		// second; page down from first selects reverse, which is gear 0.
		Game.Do("velocity 0 0 0", "wait 60");
		Assert.Equal(1, Game.Car.currentGear);
		Game.Do("key page up");
		Assert.Equal(2, Game.Car.currentGear);
		Game.Do("wait 60");
		Assert.Equal(1, Game.Car.currentGear);
		Game.Do("key page down");
		Assert.Equal(0, Game.Car.currentGear);
	}

	[Fact]
	public void SteeringByTiltWheelAndArrows()
	{
		Level1();
		var front = Game.Wheels[0];
		Game.Do("tilt 0.3", "wait 1");
		Assert.Equal(24f, front.steerAngle, 3);
		Assert.Contains("picture handbrake.image (53, 466, 125x220)", Game.Show());

		Game.Do("tilt 0", "tap wheel", "drag 192 430 292 470 5");
		Assert.True(front.steerAngle > 0f);
		Assert.Matches(@"picture Wheel.image \(67, 415, 250x250\) angle 55\.", Game.Show());
		Assert.Contains("picture handbrake.image (885, 358, 125x220)", Game.Show());
		Game.Do("wait 20");
		Assert.Equal(0f, front.steerAngle);
		Assert.Equal(0f, Button.angle);
		Game.Do("drag 192 430 92 470 5");
		Assert.True(front.steerAngle < 0f);

		Game.Do("wait 20", "tap arrows", "press right 10");
		Assert.Equal(2, VehicleControl.sw);
		Assert.True(front.steerAngle > 0f);
		Game.Do("tap tilt");
		Assert.Equal(0, VehicleControl.sw);

		// Tilt 0.5 at 30 m/s must give 40 / (108 / 40) ≈ 14.81 degrees, which is less than the 24
		// degrees that tilt 0.3 gave at rest.
		Game.Do("velocity 0 0 30", "tilt 0.5", "wait 2");
		Assert.Equal(40f / (108f / 40f), front.steerAngle, 2);
	}

	[Fact]
	public void HandbrakeAngleAndBeginEndSetTheDriftFlag()
	{
		Level1();
		Game.Do("tilt 0.5", "velocity 0 0 5", "press handbrake 3");
		Assert.True(Drift.dr);
		Assert.Equal(1000f, Game.Wheels[2].sidewaysFriction.asymptoteValue);
		Assert.Equal(3000f, Game.Wheels[0].brakeTorque);

		Game.Do("tilt 0", "wait 2");
		Assert.False(Drift.dr);
		Game.Do("velocity 10 0 30", "wait 2");
		Assert.True(Drift.dr);
		Game.Do("velocity 0 0 30", "wait 2");
		Assert.False(Drift.dr);

		Game.Do("velocity 0 0 0", "enter Begin", "wait 1");
		Assert.True(Drift.dr);
		Game.Do("enter End", "wait 1");
		Assert.False(Drift.dr);
	}

	[Fact]
	public void DriftIsFoundAcrossTheSeamAndWhenSlidingBackwards()
	{
		Level1();
		// heading is the car's yaw and motion the direction of its 30 m/s velocity, both in
		// degrees; motion 10 gives velocity 5.209 0 29.544, written with invariant culture so the
		// command uses a decimal point.
		Func<float, float, bool> drifting = (heading, motion) =>
		{
			double r = motion * Math.PI / 180;
			Game.Do("rotation 0 " + heading + " 0", "velocity " + (30 * Math.Sin(r)).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " 0 " + (30 * Math.Cos(r)).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture), "wait 2");
			return Drift.dr;
		};
		// Headings 350 and 10, or 5 and 345, are 20 degrees apart across the 0/360 seam and drift,
		// while 355 and 5 are 10 apart and don't; moving along 0 while facing 180 is plain
		// reversing, but 40 degrees off that drifts.
		Assert.True(drifting(350f, 10f));
		Assert.False(drifting(355f, 5f));
		Assert.True(drifting(5f, 345f));
		Assert.False(drifting(180f, 0f));
		Assert.True(drifting(180f, 40f));
	}

	[Fact]
	public void TheAutomaticBoxGoesFromReverseToFirstOnlyBelowFiveKmh()
	{
		Level1();
		// Still rolling backwards at 5.6 m/s, throttle must keep reverse; only at a standstill
		// does it select first.
		Game.Do("press brake 3");
		Assert.Equal(0, Game.Car.currentGear);
		Game.Do("velocity 0 0 -5.6", "press accel 10");
		Assert.Equal(0, Game.Car.currentGear);
		Game.Do("velocity 0 0 0", "press accel 10");
		Assert.Equal(1, Game.Car.currentGear);
	}

	[Fact]
	public void TheCameraFollowsWidensAndSwitchesViews()
	{
		Level1();
		var camera = Game.Obj("camera1");
		// The first view sits 6 units behind on a 20 degree line, so z = 50 − 6 · cos 20° ≈ 44.36;
		// the second, 9 units on a 28 degree line, gives ≈ 42.05.
		Game.Do("position 0 0.2 50", "velocity 0 0 20", "wait 5");
		Assert.Equal(63.6f, camera.GetComponent<Camera>().fieldOfView, 2);
		Assert.Equal(50f - 6f * (float)Math.Cos(20 * Math.PI / 180), camera.transform.position.z, 2);
		float near = Game.Obj("Car").audio.volume;
		Game.Do("tap switchCamera", "wait 2");
		Assert.Equal(50f - 9f * (float)Math.Cos(28 * Math.PI / 180), camera.transform.position.z, 2);
		float far = Game.Obj("Car").audio.volume;
		Game.Do("tap switchCamera", "wait 2");
		Assert.Equal(Game.Obj("FixedView").transform.position.x, camera.transform.position.x);
		Assert.True(Game.Obj("Car").audio.volume < far && far < near);
		// 1100 waits run the level 1 clock out, and the failed run must then fade the engine to a
		// volume of 0.02 or less.
		Game.Do("wait 1100");
		Assert.True(EndGame.fail);
		Assert.True(Game.Obj("Car").audio.volume <= 0.02f);
	}

	[Fact]
	public void PoliceLightsFlashInTurnAndTheSpotlightFollowsTheStopLight()
	{
		Level1();
		var red = Game.Obj("Redlight").GetComponent<Light>();
		var blue = Game.Obj("Bluelight").GetComponent<Light>();
		Game.Do("wait 20");
		Assert.Equal(8f, red.intensity + blue.intensity);
		float wasRed = red.intensity;
		Game.Do("wait 16");
		Assert.NotEqual(wasRed, red.intensity);
		Assert.Equal(8f, red.intensity + blue.intensity);
		Assert.Equal(1f, red.range);
		Assert.Equal(2f, blue.range);
		Assert.Equal(0f, Game.Obj("Spotlight").GetComponent<Light>().intensity);
		Game.Do("press brake 3");
		Assert.Equal(8f, Game.Obj("Spotlight").GetComponent<Light>().intensity);
	}

	[Fact]
	public void ConesSleepUntilHit()
	{
		Level1();
		Assert.Contains("cones: 10, 10 asleep", Game.Show());
	}
}
