/*
 * Runs the car-select menu: it restores saved points, purchases and the chosen car from
 * PlayerPrefs, lets the player step through six vehicles, and then buys or races with the one
 * shown. Start loads that state and shows the saved car. Each Update recomputes Lock from the car
 * index and purchase flags, handles the arrow buttons and shows only the matching vehicle. OnGUI
 * then uses Lock and Pt.totalPt to choose between Buy, disabled Buy and Race. Purchases and the
 * car index are written to PlayerPrefs at once, so they persist across sessions.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public GameObject vehicle1;
	public GameObject vehicle2;
	public GameObject vehicle3;
	public GameObject vehicle4;
	public GameObject vehicle5;
	public GameObject vehicle6;
	public Button nextCar;
	public Button prevCar;
	/// <summary>
	/// Purchase flags for cars 2 to 6, where 1 means bought and 0 (the default) means not yet; car
	/// 1 needs no flag because Update always unlocks it.
	/// </summary>
	private int buy2;
	private int buy3;
	private int buy4;
	private int buy5;
	private int buy6;
	/// <summary>
	/// True when the selected car is neither car 1 nor bought; recomputed each Update and read by
	/// OnGUI to choose which button fills the bottom-right slot.
	/// </summary>
	public static bool Lock;
	
	
	
	public Texture2D butExit;
	public Texture2D butExitPressed;
	public Texture2D butMore;
	public Texture2D butMorePressed;
	public Texture2D butBuy;
	public Texture2D butBuyPressed;
	public Texture2D butBuyN;
	public Texture2D butRace;
	public Texture2D butRacePressed;
	
	private GUIStyle stExit = new GUIStyle();
	private GUIStyle stMore = new GUIStyle();
	private GUIStyle stBuy = new GUIStyle();
	private GUIStyle stBuyN = new GUIStyle();
	private GUIStyle stRace = new GUIStyle();
	
	
	void Start () {
		
		loadDisplayAd();
		// A missing key leaves the default in place, such as Pt.totalPt at 1000 and the buy flags
		// at 0.
		if (PlayerPrefs.HasKey ("dPt")) {
			Pt.totalPt = PlayerPrefs.GetFloat ("dPt");
		}
		
		if (PlayerPrefs.HasKey ("dBuy2")) {
			buy2 = PlayerPrefs.GetInt ("dBuy2");
		}
		if (PlayerPrefs.HasKey ("dBuy3")) {
			buy3 = PlayerPrefs.GetInt ("dBuy3");
		}
		if (PlayerPrefs.HasKey ("dBuy4")) {
			buy4 = PlayerPrefs.GetInt ("dBuy4");
		}
		if (PlayerPrefs.HasKey ("dBuy5")) {
			buy5 = PlayerPrefs.GetInt ("dBuy5");
		}
		if (PlayerPrefs.HasKey ("dBuy6")) {
			buy6 = PlayerPrefs.GetInt ("dBuy6");
		}
		
		// With no saved key, VehicleControl.car keeps whatever value it already holds.
		if (PlayerPrefs.HasKey ("Car")) {
			VehicleControl.car = PlayerPrefs.GetInt ("Car");
		}
		
		if(PlayerPrefs.HasKey ("driftAccess")){
			EndGame.access = PlayerPrefs.GetInt("driftAccess");
		}
		
		
		// Hiding all six first means only the saved car is shown; a stored index outside 1 to 6
		// leaves none visible.
		vehicle1.SetActive(false);
		vehicle2.SetActive(false);
		vehicle3.SetActive(false);
		vehicle4.SetActive(false);
		vehicle5.SetActive(false);
		vehicle6.SetActive(false);
		
		if (VehicleControl.car == 1) 		
			vehicle1.SetActive(true);
		if (VehicleControl.car == 2) 		
			vehicle2.SetActive(true);
		if (VehicleControl.car == 3) 		
			vehicle3.SetActive(true);
		if (VehicleControl.car == 4) 		
			vehicle4.SetActive(true);
		if (VehicleControl.car == 5) 		
			vehicle5.SetActive(true);
		if (VehicleControl.car == 6) 		
			vehicle6.SetActive(true);
		
		
		stExit.normal.background = butExit;
		stExit.active.background = butExitPressed;
		stMore.normal.background = butMore;
		stMore.active.background = butMorePressed;
		stBuy.normal.background = butBuy;
		stBuy.active.background = butBuyPressed;
		// The disabled Buy style uses one texture for both states, so pressing it shows no change.
		stBuyN.normal.background = butBuyN;
		stBuyN.active.background = butBuyN;
		stRace.normal.background = butRace;
		stRace.active.background = butRacePressed;
		
		
	}
	
	void Update () {
		
		
		
		// Starts locked and is cleared only for car 1 or a bought car; for example, car 3 with
		// buy3 at 0 stays locked.
		Lock=true;
		if (VehicleControl.car == 1) 
			Lock=false;
		
		
		if (VehicleControl.car == 2 && buy2 == 1) 
			Lock=false;
		
		
		if (VehicleControl.car == 3 && buy3 == 1) 
			Lock=false;
		
		
		if (VehicleControl.car == 4 && buy4 == 1) 
			Lock=false;
		
		
		if (VehicleControl.car == 5 && buy5 == 1) 
			Lock=false;
		
		
		if (VehicleControl.car == 6 && buy6 == 1) 
			Lock=false;
		
		
		
		// The index is clamped to 1 to 6, but it is saved on every press, even when already at an
		// end.
		if (prevCar.IsDownPressed()) { 
			if (VehicleControl.car > 1) VehicleControl.car -= 1;	
			PlayerPrefs.SetInt ("Car",VehicleControl.car);
			PlayerPrefs.Save ();
		}
				
		if (nextCar.IsDownPressed()) { 
			if (VehicleControl.car < 6) VehicleControl.car += 1;
			PlayerPrefs.SetInt ("Car",VehicleControl.car);
			PlayerPrefs.Save ();
		}
		
	
		// Runs after the arrow handling, so a newly chosen car is shown in the same frame.
		if (VehicleControl.car == 1) { 	
			
			vehicle1.SetActive(true);
			vehicle2.SetActive(false);
			vehicle3.SetActive(false);
			vehicle4.SetActive(false);
			vehicle5.SetActive(false);
			vehicle6.SetActive(false);
				
		}
		if (VehicleControl.car == 2) { 	
			
			vehicle1.SetActive(false);
			vehicle2.SetActive(true);
			vehicle3.SetActive(false);
			vehicle4.SetActive(false);
			vehicle5.SetActive(false);
			vehicle6.SetActive(false);
				
		}
		if (VehicleControl.car == 3) { 	
			
			vehicle1.SetActive(false);
			vehicle2.SetActive(false);
			vehicle3.SetActive(true);
			vehicle4.SetActive(false);
			vehicle5.SetActive(false);
			vehicle6.SetActive(false);
				
		}
		if (VehicleControl.car == 4) { 	
			
			vehicle1.SetActive(false);
			vehicle2.SetActive(false);
			vehicle3.SetActive(false);
			vehicle4.SetActive(true);
			vehicle5.SetActive(false);
			vehicle6.SetActive(false);
				
		}
		if (VehicleControl.car == 5) { 	
			
			vehicle1.SetActive(false);
			vehicle2.SetActive(false);
			vehicle3.SetActive(false);
			vehicle4.SetActive(false);
			vehicle5.SetActive(true);
			vehicle6.SetActive(false);
				
		}
		if (VehicleControl.car == 6) { 	
			
			vehicle1.SetActive(false);
			vehicle2.SetActive(false);
			vehicle3.SetActive(false);
			vehicle4.SetActive(false);
			vehicle5.SetActive(false);
			vehicle6.SetActive(true);
				
		}
		
	}
	
	void OnGUI (){
		
		
		// Rects are centred on fractions of the screen: at width 1000 this button is 270 wide and
		// starts at 150 - 135 = 15. Exit sits 0.2 of the height below it.
		if (GUI.Button(new Rect(0.15f*Screen.width - Screen.width*0.27f / 2, 0.7f*Screen.height - Screen.height*0.138f / 2, Screen.width*0.27f, Screen.height*0.138f),string.Empty,stMore)){
			loadDisplayAd();
		}
		
		if (GUI.Button(new Rect(0.15f*Screen.width - Screen.width*0.27f / 2, 0.7f*Screen.height - Screen.height*0.138f / 2+0.2f*Screen.height, Screen.width*0.27f, Screen.height*0.138f),string.Empty,stExit)){
			Application.Quit();
		}
		
		// Because && short-circuits, the button is drawn only when the conditions before it hold;
		// Buy, disabled Buy and Race exclude each other, so just one fills this slot.
		if (Pt.totalPt >= Cost.cost && Lock && GUI.Button(new Rect(0.67f*Screen.width - Screen.width*0.27f / 2, 0.87f*Screen.height - Screen.height*0.138f / 2, Screen.width*0.27f, Screen.height*0.138f),string.Empty,stBuy)){	
			
			// Only the shown car's branch runs. For example, 1500 points and a cost of 1000 leave
			// 500, saved before the flag, and the next Update clears Lock.
			if (VehicleControl.car == 2 && buy2 == 0) { 
				Pt.totalPt-=Cost.cost;
				PlayerPrefs.SetFloat ("dPt", Pt.totalPt);
				PlayerPrefs.Save ();
				buy2 = 1;
				PlayerPrefs.SetInt ("dBuy2", buy2);
				PlayerPrefs.Save ();
			}
			
			if (VehicleControl.car == 3 && buy3 == 0) { 
				Pt.totalPt-=Cost.cost;
				PlayerPrefs.SetFloat ("dPt", Pt.totalPt);
				PlayerPrefs.Save ();
				buy3 = 1;
				PlayerPrefs.SetInt ("dBuy3", buy3);
				PlayerPrefs.Save ();
			}
			
			if (VehicleControl.car == 4 && buy4 == 0) { 
				Pt.totalPt-=Cost.cost;
				PlayerPrefs.SetFloat ("dPt", Pt.totalPt);
				PlayerPrefs.Save ();
				buy4 = 1;
				PlayerPrefs.SetInt ("dBuy4", buy4);
				PlayerPrefs.Save ();
			}
			
			if (VehicleControl.car == 5 && buy5 == 0) { 
				Pt.totalPt-=Cost.cost;
				PlayerPrefs.SetFloat ("dPt", Pt.totalPt);
				PlayerPrefs.Save ();
				buy5 = 1;
				PlayerPrefs.SetInt ("dBuy5", buy5);
				PlayerPrefs.Save ();
			}
			
			if (VehicleControl.car == 6 && buy6 == 0) { 
				Pt.totalPt-=Cost.cost;
				PlayerPrefs.SetFloat ("dPt", Pt.totalPt);
				PlayerPrefs.Save ();
				buy6 = 1;
				PlayerPrefs.SetInt ("dBuy6", buy6);
				PlayerPrefs.Save ();
			}
		}
		
		// Drawn when points fall short of Cost.cost; clicking it does nothing.
		if (Pt.totalPt < Cost.cost && Lock && GUI.Button(new Rect(0.67f*Screen.width - Screen.width*0.27f / 2, 0.87f*Screen.height - Screen.height*0.138f / 2, Screen.width*0.27f, Screen.height*0.138f),string.Empty,stBuyN)){	
			
		}
		
		// Loads scene index 1 for an unlocked car, whose index is already saved.
		if (!Lock && GUI.Button(new Rect(0.67f*Screen.width - Screen.width*0.27f / 2, 0.87f*Screen.height - Screen.height*0.138f / 2, Screen.width*0.27f, Screen.height*0.138f),string.Empty,stRace)) { 	
			Application.LoadLevel(1);
		}
	}
	
	
	/// <summary>
	/// Advances the same stored counter again through loadDisplayAd.
	/// </summary>
	void onModuleFailedEvent(){
		loadDisplayAd();
	}
	
	/// <summary>
	/// Cycles a stored counter 1 → 2 → 3 → 1 on each call, starting from 1 when the key is absent.
	/// It does not call Save, and a stored value outside 1 to 3 is left unchanged.
	/// </summary>
	public static void loadDisplayAd(){
		
		int counter;
		
		if (PlayerPrefs.HasKey ("Leadbolt"))
			counter = PlayerPrefs.GetInt ("Leadbolt");
		else counter = 1;
		
		
		switch (counter)
		{
		case 1:	
			PlayerPrefs.SetInt ("Leadbolt", 2);
			break;
		case 2:	
			PlayerPrefs.SetInt ("Leadbolt", 3);
			break;
		case 3:	
			PlayerPrefs.SetInt ("Leadbolt", 1);
			break;
		}
	}
	
	
}
