/*
 * Checks that opening the garage scene loads saved progress first (stars, car, colour and finished
 * count) and rebuilds the mission list.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartComponentLoadsTheSavedProgressFirst()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("stars", 7);
		PlayerPrefs.SetInt("car", 2);
		PlayerPrefs.SetFloat("color-g", 0.5f);
		PlayerPrefs.SetInt("missionfinished", 4);
		// Cleared so that the count of 20 proves the garage scene's start builds the list itself.
		Config.AllMissions = null;

		CamGarage garage = Scenes.Garage();
		Host.RunFrame(1f / 60);

		Assert.Equal(7, Config.STARS);
		Assert.Equal(0.5f, Config.COLORCAR.g);
		Assert.Equal(4, Config.nbMissionFinished);
		Assert.Equal(20, Config.AllMissions.Count);
		Assert.Equal("Muscle", garage.carName.text);
		Assert.Equal("$7000", garage.txtStars[0].text);
	}
}
