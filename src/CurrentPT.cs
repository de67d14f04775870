using UnityEngine;


/// <summary>
/// Shows the points from the latest hit target or drift in the middle of the screen, and adds them
/// to Point.pt once per event.
/// </summary>
public class CurrentPT : MonoBehaviour
{
	public static float Pt = 0;
	private float pt;
	private float delta = 1f;
	public static bool show;
	public static bool driftCounting;

	void Start () 
	{
		guiText.text = string.Empty;
	}
	
	void Update () 
	{
		//если сбили первый объект
		if(VehicleControl.ring1)
		{
			show = true;
			Pt = 3000;
			// Each ring flag is cleared right after its points are added, so a hit pays out only
			// once and not on every frame.
			Point.pt += Pt;
			VehicleControl.ring1 = false;
		}

		//если сбили второй объект
		if(VehicleControl.ring2)
		{
			show = true;
			Pt = 12000;
			Point.pt += Pt;
			VehicleControl.ring2 = false;
		}

		//если сбили третий объект
		if(VehicleControl.ring3)
		{
			show = true;
			Pt = 3000;
			Point.pt += Pt;
			VehicleControl.ring3 = false;
		}

		//если простоял нужное время
		if(VehicleControl.stayRing && VehicleControl.stayCont)
		{
			show = true;
			Pt = 4000;
			Point.pt += Pt;
			VehicleControl.stayRing = false;
			VehicleControl.stayCont = false;
		}

		//если дрифтит - набирает очки
		if(Drift.dr)
		{
			// Pt is reset only on the first frame of a drift, so points left over from an earlier
			// popup don't carry into the new drift.
			if(!driftCounting)
			{
				Pt = 0;
			}
			driftCounting = true;

			// Only one f is queued at a time, so the drift count rises about once per frame, not
			// once per Update call stacked up.
			if(!IsInvoking("f"))
			{
				Invoke( "f", 0.001f ) ;
			}
		}

		//если перестал дрифтить пишет сколько набрал
		if(!Drift.dr && driftCounting)
		{
			// The drift total is banked once, on the frame the drift ends, and the growth step
			// goes back to 1.
			Point.pt += Pt;
			driftCounting = false;
			delta = 1;
			show = true;

		}
		//число световожвращает в не активное состояние
		if(show && !IsInvoking("f2"))
		{
			Invoke("f2",1.5f);
		}


		Vector3 temp = transform.position;
		temp.x = 0.5f;
		temp.y = 0.45f;

		transform.position = temp;
		guiText.anchor = TextAnchor.MiddleCenter;
		guiText.alignment = TextAlignment.Center;
		guiText.fontSize = Screen.height/14;
		guiText.material.color = Color.yellow;

		//выводит значение
		if(Drift.dr)
		{
			guiText.text = Pt + " PT";
		}
		else if(show)
		{
			guiText.text = "+" + Pt + " PT";
		}

		else 
		{
			guiText.text = string.Empty;
		}
	}

	void f()
	{
		// The step grows each call, so the total grows as a triangle number: 1, 3, 6, 10 after
		// four calls.
		Pt = Pt + delta;
		delta = delta +1;
	}

	void f2()
	{
		//изменяет состояние
		show = false;
	}
}
