// Stand-in for the interstitial-ad controller (on the object "Admob"): there is no ad network, so
// loading makes one ad ready and showing uses it up.
using System;
using UnityEngine;

public class AdmobController : MonoBehaviour
{
	bool loaded;

	public int shown;

	public bool isInterstitielLoaded()
	{
		return loaded;
	}

	public void loadInterstitial()
	{
		loaded = true;
	}

	public void showInterstitial()
	{
		if (!loaded)
			return;
		loaded = false;
		shown++;
		Console.WriteLine("Interstitial shown");
	}
}
