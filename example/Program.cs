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
	}
}
