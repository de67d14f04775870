using UnityEngine;

/// <summary>
/// Holds the shared drifting flag; while drifting it counts ticks and adds bonus points to
/// CurrentPT.Pt.
/// </summary>
public class Drift : MonoBehaviour 
{
	public static bool dr = false;
	private int drift;			//количество дрифта

	void Start () 
	{
	}
	
	void Update () 
	{
		//если не дрифт - очки обнуляет
		if(!dr)
		{
			drift = 0;
			// While not drifting this sets CurrentPT.Pt to 0, but not while a drift total waits to
			// be banked or a popup shows it, so the order Drift and CurrentPT update in doesn't matter.
			if(!CurrentPT.driftCounting && !CurrentPT.show)
				CurrentPT.Pt = 0;
		}
		if(dr && !IsInvoking("f"))
		{
			Invoke("f",0.01f);
		}


		//сколько дрифта по времени
		if(gameObject.name == "DriftTime")
		{
			guiText.fontSize = 55;
			guiText.material.color = Color.yellow;
			guiText.text = "Drift: " + drift;
			
			//если не дрифт - очищаем текст
			if(!dr)
			{
				guiText.text = string.Empty;
			}
		}	
	}
	//считает дрифт
	void f()
	{
		drift ++;
		// True on every fifth tick; at tick 5 it adds 5, at tick 10 it adds 10, and so on.
		if(drift/5f == Mathf.Round(drift/5f))
		{
			//каждый 5й отсчет добавляет текущему счету дрифт-очки
			CurrentPT.Pt += drift;
		}
	}
}
