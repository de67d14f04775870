/*
 * Drives the game from text. Start points PlayerPrefs at a file, registers the scenes, loads scene
 * 0 and runs one frame. After that, each Run call reads one command. Input commands set Engine or
 * Input state (a touch, key, axis, tilt, car pose or trigger), then advance whole frames through
 * Touching or Frames, which stop early once Engine.quit is set. Unknown words, too few words and
 * unparsable numbers come back as a line starting with "? ", and no frame runs for them. Show
 * reads the active objects and reports what they hold.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does Unity's part for a player at a console: starts the game, turns typed commands into
	/// touches, keys and triggers for the frames it runs, and prints the screen on "show".
	/// </summary>
	public static class Player
	{
		/// <summary>
		/// Set only by the "quit" command and cleared by Start; Done also turns true when the game
		/// itself sets Engine.quit.
		/// </summary>
		static bool quitCommand;

		public static bool Done { get { return quitCommand || Engine.quit; } }

		/// <summary>Starts at the car shop, with PlayerPrefs kept in the given file.</summary>
		public static void Start(string prefsFile)
		{
			// Cleared so that a later Start is not ended at once by an earlier "quit".
			quitCommand = false;
			PlayerPrefs.path = prefsFile;
			// Scenes must be registered before LoadLevel(0) can build the shop.
			Scenes.Register();
			Engine.LoadLevel(0);
			// Runs a first frame before any command is read.
			Engine.Frame();
		}

		/// <summary>Runs one command line; returns what it prints (the screen, or why the line was skipped).</summary>
		public static string Run(string line)
		{
			// Splits on runs of spaces and tabs, so "  tap   Buy " gives ["tap", "Buy"]; a blank
			// line gives no words and prints nothing.
			var w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				return "";
			try
			{
				switch (w[0])
				{
				case "tap":
					// Exactly three words means coordinates ("tap 100 200"); otherwise the rest of
					// the line is a name for Find. A two-word name ("tap a b") is therefore read
					// as numbers and fails with "a is not a number".
					var at = w.Length == 3 ? new Vector2(Number(w[1]), Number(w[2])) : Find(Rest(w, 1));
					Engine.tap = at;
					// Two frames: the finger goes down in one and lifts in the next.
					Touching(at, TouchPhase.Began);
					Touching(at, TouchPhase.Ended);
					break;
				case "press":
					// The last word is the frame count, cut to an int. "press accel 30" gives
					// Began, 28 Stationary frames, then Ended. With n = 1 only Began runs, because
					// i == 0 is tested first, and n <= 0 runs no frame.
					int n = (int)Number(w[w.Length - 1]);
					// Four words means "press x y n"; otherwise the name is every word between the
					// command and the count.
					var held = w.Length == 4 ? new Vector2(Number(w[1]), Number(w[2])) : Find(string.Join(" ", w, 1, w.Length - 2));
					for (int i = 0; i < n; i++)
						Touching(held, i == 0 ? TouchPhase.Began : i == n - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
					break;
				case "drag":
					var from = new Vector2(Number(w[1]), Number(w[2]));
					var to = new Vector2(Number(w[3]), Number(w[4]));
					int steps = (int)Number(w[5]);
					Touching(from, TouchPhase.Began);
					// Moves in equal steps, and the last one lands on the end point. From (0,0) to
					// (100,0) in 4 steps the moves are at 25, 50, 75 and 100, so the drag takes
					// steps + 2 frames in all.
					for (int i = 1; i <= steps; i++)
						Touching(new Vector2(from.x + (to.x - from.x) * i / steps, from.y + (to.y - from.y) * i / steps), TouchPhase.Moved);
					Touching(to, TouchPhase.Ended);
					break;
				case "key":
					// Joined and lowercased, so "key Page Up" matches "page up".
					var key = Rest(w, 1).ToLowerInvariant();
					if (key != "escape" && key != "page up" && key != "page down")
						return "? no key " + key + " (Escape, page up, page down)\n";
					Input.keys.Add(key);
					Frames(1);
					break;
				case "axis":
					Input.axes[w[1]] = Number(w[2]);
					Frames(1);
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(w[1]), 0f, 0f);
					Frames(1);
					break;
				case "velocity":
					// Vector reads w[1..3], so "velocity 1 2" ends in IndexOutOfRangeException and
					// the "missing a number" reply.
					Car().rigidbody.velocity = Vector(w);
					Frames(1);
					break;
				case "position":
					Car().transform.position = Vector(w);
					Frames(1);
					break;
				case "rotation":
					Car().transform.eulerAngles = Vector(w);
					Frames(1);
					break;
				case "enter":
				case "stay":
					// Matches the whole rest of the line against object names exactly; the first
					// object with that name and a Collider is used.
					var trigger = Engine.Objects.FirstOrDefault(o => o.name == Rest(w, 1) && o.GetComponent<Collider>() != null);
					if (trigger == null)
						return "? no trigger named " + Rest(w, 1) + "\n";
					// The last argument tells a "stay" from an "enter".
					Engine.Trigger(Car().gameObject, trigger.GetComponent<Collider>(), w[0] == "stay");
					Frames(1);
					break;
				case "wait":
					Frames((int)Number(w[1]));
					break;
				case "show":
					return Show();
				case "quit":
					// Runs no frame; the console loop stops because Done is now true.
					quitCommand = true;
					break;
				default:
					return "? unknown command " + w[0] + "\n";
				}
			}
			catch (IndexOutOfRangeException)
			{
				// Raised when a command has fewer words than it indexes, e.g. "drag 1 2".
				return "? " + w[0] + " is missing a number\n";
			}
			catch (ArgumentException e)
			{
				// Number, Find and Car throw this with a message meant for the console.
				return "? " + e.Message + "\n";
			}
			return "";
		}

		static string Rest(string[] w, int from)
		{
			// Joins with single spaces; from equal to the word count gives "".
			return string.Join(" ", w, from, w.Length - from);
		}

		static float Number(string word)
		{
			float value;
			// The invariant culture makes "0.5" parse the same under any locale;
			// NumberStyles.Float allows a sign, a decimal point and an exponent, but no thousands
			// separators.
			if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw new ArgumentException(word + " is not a number");
			return value;
		}

		static Vector3 Vector(string[] w)
		{
			return new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
		}

		/// <summary>The centre of the last picture of that name drawn, or of that Button, in GUI pixels.</summary>
		static Vector2 Find(string name)
		{
			// Drawn pictures are searched before Buttons, and the latest drawing of a texture name
			// wins.
			var picture = Engine.drawn.LastOrDefault(d => d.texture == name);
			if (picture != null)
				return picture.rect.center;
			var button = Engine.Objects.FirstOrDefault(o => o.name == name && o.GetComponent<Button>() != null);
			if (button == null)
				throw new ArgumentException("nothing named " + name + " is on screen");
			// A Button's position holds screen fractions, so on a 1000 by 500 screen (0.67, 0.87)
			// gives the GUI point (670, 435).
			return new Vector2(button.transform.position.x * Screen.width, button.transform.position.y * Screen.height);
		}

		static VehicleControl Car()
		{
			foreach (var o in Engine.Objects)
				if (o.GetComponent<VehicleControl>() != null)
					return o.GetComponent<VehicleControl>();
			// Only the first object with a VehicleControl counts.
			throw new ArgumentException("there is no car in scene " + Engine.loadedLevel);
		}

		/// <summary>One frame with a finger at a GUI point (input coordinates have their origin bottom-left).</summary>
		static void Touching(Vector2 at, TouchPhase phase)
		{
			// Flips y, because GUI points run from the top and touches from the bottom: on a
			// screen 480 high, (100, 50) becomes (100, 430).
			var position = new Vector2(at.x, Screen.height - at.y);
			Input.touches = new[] { new Touch { position = position, phase = phase } };
			Input.mousePosition = new Vector3(position.x, position.y, 0f);
			Frames(1);
			// Cleared after the frame, so later frames see no finger unless one is set again.
			Input.touches = new Touch[0];
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.quit; i++)
				Engine.Frame();
		}

		static string F(float value)
		{
			// At most two decimals with no trailing zeros: 3.14159 gives "3.14" and 2.0 gives "2".
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}

		static string Show()
		{
			var s = new StringBuilder("scene " + Engine.loadedLevel + "\n");
			// Filtered once and reused, so every section below lists only active objects.
			var objects = Engine.Objects.Where(o => o.active).ToList();
			foreach (var o in objects)
			{
				var text = o.GetComponent<GUIText>();
				// GUITexts holding an empty string are left out.
				if (text != null && text.text != "")
					s.AppendFormat("text {0}: \"{1}\" {2}\n", o.name, text.text, text.material.color);
			}
			foreach (var d in Engine.drawn)
				s.AppendFormat("picture {0} {1} angle {2}\n", d.texture, d.rect, F(d.angle));
			foreach (var o in objects)
			{
				var light = o.GetComponent<Light>();
				if (light != null)
					s.AppendFormat("light {0}: intensity {1}, range {2}\n", o.name, F(light.intensity), F(light.range));
				var camera = o.GetComponent<Camera>();
				if (camera != null && camera.enabled)
					s.AppendFormat("camera {0}: field of view {1}, at {2}\n", o.name, F(camera.fieldOfView), o.transform.position);
				var sound = o.GetComponent<AudioSource>();
				if (sound != null)
					s.AppendFormat("sound {0}: {1}, volume {2}, pitch {3}\n", o.name, sound.isPlaying ? "playing" : "paused", F(sound.volume), F(sound.pitch));
				// Children of an object named "Platform" are listed as models.
				if (o.transform.parent != null && o.transform.parent.name == "Platform")
					s.AppendFormat("model {0}, facing {1}\n", o.name, o.transform.eulerAngles);
				var smoke = o.GetComponent<ParticleEmitter>();
				if (smoke != null && o.transform.parent != null)
					s.AppendFormat("smoke {0}: {1}\n", o.name, smoke.emit ? "on" : "off");
			}
			var cones = objects.Where(o => o.name == "Cone").ToList();
			if (cones.Count > 0)
				s.AppendFormat("cones: {0}, {1} asleep\n", cones.Count, cones.Count(o => o.GetComponent<Rigidbody>().IsSleeping()));
			var car = objects.Select(o => o.GetComponent<VehicleControl>()).FirstOrDefault(c => c != null);
			if (car != null)
			{
				s.AppendFormat("car: speed {0} km/h, gear {1}, rpm {2}, at {3}, facing {4}\n", F(VehicleControl.speed), car.currentGear, F(car.motorRPM), car.transform.position, car.transform.eulerAngles);
				// Labels the WheelColliders in the order they come among the active objects: FR,
				// FL, BR, then BL. Any beyond four are skipped.
				var names = new Queue<string>(new[] { "FR", "FL", "BR", "BL" });
				foreach (var o in objects)
				{
					var wheel = o.GetComponent<WheelCollider>();
					if (wheel != null && names.Count > 0)
						s.AppendFormat("wheel {0}: steer {1}, motor torque {2}, brake torque {3}\n", names.Dequeue(), F(wheel.steerAngle), F(wheel.motorTorque), F(wheel.brakeTorque));
				}
			}
			return s.ToString();
		}
	}
}
