/*
 * Builds each scene in code: Register ties each build index to a builder, and each builder creates
 * named GameObjects, adds components and sets the references the scripts expect. Fill uses
 * reflection to give every unset texture field a 1x1 texture. The texture's name is what a draw
 * records, so Show and Player.Find can identify pictures by it. Buttons keep their screen place in
 * position and their size in localScale. Level builds the single driving layout used by scenes 6
 * to 20.
 */
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the game's 21 scenes in build order, as Unity would load them from the scene files:
	/// the objects, components and references the scripts use. Textures are blank placeholders
	/// named after the field they fill.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			// Index 0 is the scene Player.Start loads.
			Engine.RegisterScene(0, Shop);
			Engine.RegisterScene(1, () => Script<TypeOfDrifting>("TypeOfDrifting"));
			Engine.RegisterScene(2, () => Script<MenuFree>("MenuFree"));
			Engine.RegisterScene(3, () => Script<LevelMenu>("LevelMenu"));
			Engine.RegisterScene(4, () => Script<LevelMenu2>("LevelMenu2"));
			Engine.RegisterScene(5, Loading);
			// The same builder serves all fifteen level indices, so every level has the same
			// objects.
			for (int scene = 6; scene <= 20; scene++)
				Engine.RegisterScene(scene, Level);
		}

		static T Script<T>(string name) where T : Component
		{
			var component = new GameObject(name).AddComponent<T>();
			// No prefix, so each texture is named exactly after its field.
			Fill(component, "");
			return component;
		}

		/// <summary>Gives every empty texture field a blank texture named prefix + the field's name.</summary>
		static void Fill(Component component, string prefix)
		{
			// NonPublic also covers private fields, but GetFields on the derived type does not
			// return private fields declared in base classes, so those stay unset. Fields already
			// set are left alone.
			foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (typeof(Texture).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
					field.SetValue(component, new Texture2D(1, 1) { name = prefix + field.Name });
		}

		static GUIText Text<T>(string name, string text = "") where T : MonoBehaviour
		{
			var go = new GameObject(name);
			var guiText = go.AddComponent<GUIText>();
			// A GUIText with empty text is left out of Show.
			guiText.text = text;
			// The GUIText is added before the script, so it is already on the object when the
			// script arrives.
			go.AddComponent<T>();
			return guiText;
		}

		/// <summary>A Button centred at (x, y) screen fractions from the top-left, w by h thousand pixels.</summary>
		static Button Button(string name, float x, float y, float w, float h)
		{
			var button = new GameObject(name).AddComponent<Button>();
			// The prefix keeps each button's pictures apart: field f of "Buy" is named "Buy.f".
			// Find("Buy") therefore misses these pictures and falls back to the button's position.
			Fill(button, name + ".");
			// Fractions of the screen, not world units; localScale carries the size.
			button.transform.position = new Vector3(x, y, 0f);
			button.transform.localScale = new Vector3(w, h, 1f);
			return button;
		}

		static void Shop()
		{
			var nextCar = Button("NextCar", 0.9f, 0.45f, 0.1f, 0.1f);
			var prevCar = Button("PreviousCar", 0.1f, 0.45f, 0.1f, 0.1f);
			// Lock and Buy are not stored in any field; scripts and commands reach them by name.
			Button("Lock", 0.5f, 0.3f, 0.08f, 0.08f);
			Button("Buy", 0.67f, 0.87f, 0.3456f, 0.0994f);
			var menu = Script<Menu>("Menu");
			menu.nextCar = nextCar;
			menu.prevCar = prevCar;
			Text<Accel>("Accel");
			Text<MaxSpeed>("MaxSpeed");
			Text<Drift1>("Drift1");
			Text<Cost>("Cost");
			Text<Pt>("Pt");
			// Show lists this object's children as models.
			var platform = new GameObject("Platform");
			menu.vehicle1 = Child("vehicle1", platform, Vector3.zero);
			menu.vehicle2 = Child("vehicle2", platform, Vector3.zero);
			menu.vehicle3 = Child("vehicle3", platform, Vector3.zero);
			menu.vehicle4 = Child("vehicle4", platform, Vector3.zero);
			menu.vehicle5 = Child("vehicle5", platform, Vector3.zero);
			menu.vehicle6 = Child("vehicle6", platform, Vector3.zero);
			// CarRotation is given the platform that holds all six vehicles.
			new GameObject("CarRotation").AddComponent<CarRotation>().plane = platform;
		}

		static void Loading()
		{
			Script<LoadingGame>("LoadingGame");
			Text<Label>("Label", "Loading...");
			Text<Lvl>("Lvl");
		}

		static GameObject Child(string name, GameObject parent, Vector3 localPosition)
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = localPosition;
			return go;
		}

		static AudioSource Sound(GameObject go)
		{
			var source = go.AddComponent<AudioSource>();
			// Started at once, so Show reports these sounds as "playing".
			source.Play();
			return source;
		}

		/// <summary>Levels 1-15 (scenes 6-20) share one layout.</summary>
		static void Level()
		{
			var car = new GameObject("Car");
			// Below each car's stuck height (VehicleControl.f). Car 4's is -0.95, under the road
			// height 0 that cars 4-6 keep, so car 4 starts low and its Out clock runs.
			car.transform.position = new Vector3(0f, VehicleControl.car == 4 ? -1f : 0.2f, 0f);
			// The Rigidbody goes on first; Player's velocity command reaches it through the car's
			// rigidbody shortcut.
			car.AddComponent<Rigidbody>();
			Sound(car);
			var vc = car.AddComponent<VehicleControl>();
			// Every level car drives on the back wheels.
			vc.wheelDrive = JWheelDrive.Back;
			// Wheel points sit 0.8 either side and 1.3 ahead of or behind the centre, with FR at
			// front right.
			vc.wheelFR = Child("FR", car, new Vector3(0.8f, 0f, 1.3f)).transform;
			vc.wheelFL = Child("FL", car, new Vector3(-0.8f, 0f, 1.3f)).transform;
			vc.wheelBR = Child("BR", car, new Vector3(0.8f, 0f, -1.3f)).transform;
			vc.wheelBL = Child("BL", car, new Vector3(-0.8f, 0f, -1.3f)).transform;
			vc.carSteer = Child("carSteer", car, new Vector3(-0.4f, 0.6f, 0.3f)).transform;
			// Two brake lights behind the car, at local z -2.
			vc.brakeLights = new[] { Child("brakeLightL", car, new Vector3(-0.6f, 0.4f, -2f)).AddComponent<Light>(), Child("brakeLightR", car, new Vector3(0.6f, 0.4f, -2f)).AddComponent<Light>() };
			vc.brakeSound = new AudioClip { name = "brakeSound" };
			// Not made a child of the car.
			vc.brakeParticle = new GameObject("brakeParticle");
			vc.brakeParticle.AddComponent<ParticleEmitter>();
			// This same object is given to Pause as audio2 below.
			var gearSound = Child("switchGear", car, Vector3.zero);
			vc.switchGear = gearSound.AddComponent<AudioSource>();
			vc.checkForActive1 = Child("checkForActive1", car, Vector3.zero);
			vc.checkForActive2 = Child("checkForActive2", car, Vector3.zero);
			vc.checkForActive3 = Child("checkForActive3", car, Vector3.zero);
			vc.checkForActive4 = Child("checkForActive4", car, Vector3.zero);
			vc.checkForActive5 = Child("checkForActive5", car, Vector3.zero);
			vc.checkForActive6 = Child("checkForActive6", car, Vector3.zero);
			foreach (var name in new[] { "Spotlight", "Redlight", "Bluelight" })
			{
				// The three flashing lamps share one spot above the roof.
				var lamp = Child(name, car, new Vector3(0f, 1.5f, 0f));
				lamp.AddComponent<Light>();
				lamp.AddComponent<PoliceFlashing>();
			}

			vc.left = Button("left", 0.33f, 0.9f, 0.1f, 0.1f);
			vc.right = Button("right", 0.45f, 0.9f, 0.1f, 0.1f);
			vc.brakeBut = Button("brake", 0.62f, 0.9f, 0.1f, 0.1f);
			vc.accelBut = Button("accel", 0.9f, 0.85f, 0.12f, 0.12f);
			vc.handbrake = Button("handbrake", 0.74f, 0.65f, 0.125f, 0.22f);
			vc.pause = Button("pause", 0.07f, 0.1f, 0.08f, 0.08f);
			vc.tilt = Button("tilt", 0.3f, 0.1f, 0.08f, 0.08f);
			vc.wheel = Button("wheel", 0.38f, 0.1f, 0.08f, 0.08f);
			vc.arrows = Button("arrows", 0.46f, 0.1f, 0.08f, 0.08f);
			// Not the lower-case "wheel" above: names match with case, so "tap Wheel" and "tap
			// wheel" reach different buttons.
			Button("Wheel", 0.15f, 0.75f, 0.25f, 0.25f);
			var switchCamera = Button("switchCamera", 0.18f, 0.1f, 0.08f, 0.08f);

			// One fixed viewpoint, shared by all six cameras as their switch view.
			var fixedView = new GameObject("FixedView");
			fixedView.transform.position = new Vector3(10f, 6f, -10f);
			fixedView.transform.eulerAngles = new Vector3(25f, -45f, 0f);
			var cameras = new Camera[6];
			// Six cameras, each following the car and watching the same switchCamera button.
			for (int i = 0; i < 6; i++)
			{
				var go = new GameObject("camera" + (i + 1));
				cameras[i] = go.AddComponent<Camera>();
				var follow = go.AddComponent<VehicleCamera>();
				follow.target = car.transform;
				follow.switchCamera = switchCamera;
				follow.cameraswitchView = new[] { fixedView.transform };
			}
			vc.camera1 = cameras[0];
			vc.camera2 = cameras[1];
			vc.camera3 = cameras[2];
			vc.camera4 = cameras[3];
			vc.camera5 = cameras[4];
			vc.camera6 = cameras[5];

			Text<Timer>("Timer");
			Text<ConeCount>("ConeCount");
			Text<Point>("Point");
			Text<CurrentPT>("CurrentPT");
			Text<Drift>("DriftTime");
			Text<Out>("Out");
			Text<Fail>("Fail");
			Script<EndGame>("EndGame");
			var pause = Script<Pause>("Pause");
			pause.p = vc.pause;
			// The car object holds the AudioSource that Sound(car) started.
			pause.audio1 = car;
			pause.audio2 = gearSound;
			pause.audio3 = Sound(new GameObject("audio3")).gameObject;
			pause.audio4 = Sound(new GameObject("audio4")).gameObject;
			pause.audio5 = Sound(new GameObject("audio5")).gameObject;
			pause.audio6 = Sound(new GameObject("audio6")).gameObject;
			pause.audioMusic = Sound(new GameObject("music")).gameObject;

			for (int i = 0; i < 10; i++)
			{
				var cone = new GameObject("Cone");
				// Cones alternate between x = 3 and x = -3, every 8 units from z = 10; the tenth
				// (i = 9) stands at z = 82.
				cone.transform.position = new Vector3(3f * (i % 2 == 0 ? 1 : -1), 0f, 10f + 8f * i);
				cone.AddComponent<Rigidbody>();
				cone.AddComponent<Collider>();
				cone.AddComponent<RigidbodySleepOnAwake>();
			}
			foreach (var name in new[] { "Begin", "End", "Cont1", "Cont2", "Cont3", "Trig1", "Trig2", "Trig3", "Trig4", "Trig5", "Trig6", "Finish", "TriggerFinish" })
				new GameObject(name).AddComponent<Collider>();
		}
	}
}
