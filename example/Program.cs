using System;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part for one scene, Garage (the default) or FreeFlight, for two
/// seconds at 60 frames a second, then prints what the scene shows.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "FreeFlight")
			FreeFlight();
		else
			Garage();
	}

	static void Garage()
	{
		CamGarage garage = Scenes.Garage();
		Host.RunSeconds(2);
		Console.WriteLine("Car: " + garage.carName.text);
		Console.WriteLine("Price: " + garage.txtStarU.text);
		Console.WriteLine("Money: " + garage.txtStars[0].text);
		GameObject[] locks = { garage.gameobjectLock, garage.gameobjectLockTime, garage.gameobjectLockDate, garage.gameobjectLockColor };
		GameObject up = Array.Find(locks, l => l.activeSelf);
		Console.WriteLine("Lock up: " + (up ? up.name : "none"));
	}

	static void FreeFlight()
	{
		ManageMission manage = Scenes.FreeFlight();
		Host.RunSeconds(2);
		Console.WriteLine("Player car at " + Config.MyPlayer.transform.position);
		foreach (StartMission start in manage.GetComponentsInChildren<StartMission>())
			Console.WriteLine("Mission " + start.ID + " start point at " + start.transform.position + ", respawn at " + start.ReSpawn.position);
		Controls();
	}

	// The touch kit's caller, as a car's control script is: starts each control under
	// "AllControl", then hands it the touches of a short drag across its zone.
	static void Controls()
	{
		GuiButton button = Control<GuiButton>("Button");
		button.StartMe();
		Drag(button.touchZone, button.UpdateMe);
		Console.WriteLine("GuiButton: status " + button.status + ", left " + button.left + ", up " + button.up);
		GuiButtonRect rect = Control<GuiButtonRect>("ButtonRect");
		rect.StartMe();
		Drag(rect.touchZone, rect.UpdateMe);
		Console.WriteLine("GuiButtonRect: status " + rect.status + ", left " + rect.left + ", up " + rect.up);
		GuiPad pad = Control<GuiPad>("Pad");
		pad.StartMe();
		Drag(pad.touchZone, pad.UpdateMe);
		Console.WriteLine("GuiPad: status " + pad.status + ", position " + pad.position);
		GuiPadHorizontale horizontale = Control<GuiPadHorizontale>("PadHorizontale");
		horizontale.StartMe();
		Drag(horizontale.touchZone, horizontale.UpdateMe);
		Console.WriteLine("GuiPadHorizontale: status " + horizontale.status + ", position " + horizontale.position.x.ToString("F2"));
		GuiPadThrotle throttle = Control<GuiPadThrotle>("PadThrotle");
		throttle.StartMe();
		Drag(throttle.GetComponent<GUITexture>().pixelInset, throttle.UpdateMe);
		Console.WriteLine("GuiPadThrotle: status " + throttle.status + ", position " + throttle.position.y.ToString("F2"));
		GuiPadVertical vertical = Control<GuiPadVertical>("PadVertical");
		vertical.StartMe();
		Drag(vertical.touchZone, vertical.UpdateMe);
		Console.WriteLine("GuiPadVertical: status " + vertical.status + ", position " + vertical.position.y.ToString("F2"));
		GuiPadXY xy = Control<GuiPadXY>("PadXY");
		xy.StartMe(xy.GetComponent<GUITexture>().pixelInset.width);
		Drag(xy.touchZone, xy.UpdateMe);
		Console.WriteLine("GuiPadXY: status " + xy.status + ", position " + xy.position);
		GuiSteerWheel wheel = Control<GuiSteerWheel>("SteerWheel");
		wheel.StartMe();
		Drag(wheel.touchZone, wheel.UpdateMe);
		Console.WriteLine("GuiSteerWheel: status " + wheel.status + ", position " + wheel.position.ToString("F2"));
	}

	static T Control<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// A finger pressed above the zone's centre and drawn a quarter turn round it, one touch a frame.
	static void Drag(Rect zone, Action<Touch> updateMe)
	{
		Vector2 centre = new Vector2(zone.x + zone.width / 2, zone.y + zone.height / 2);
		for (int i = 0; i <= 20; i++)
		{
			float k = i / 20f;
			Vector2 at = centre + new Vector2(zone.width * 0.3f * k, zone.height * 0.3f * (1 - k));
			updateMe(new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
			Host.RunFrame(1f / 60);
		}
	}
}
