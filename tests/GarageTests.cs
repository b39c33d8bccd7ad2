/*
 * Tests open the garage scene and step it with host frames, mouse presses and key presses. They
 * check which car is shown, its lock panels, money and store purchases, paint from the colour
 * wheel, the orbiting camera and the music. Config and PlayerPrefs are static state shared across
 * tests, so a test that changes a switch such as Config.DEBUG or Config.muteMusic sets it back
 * afterwards. Scenes.Garage opens the scene as the test has arranged it, while Play.Garage also
 * starts from fresh state and runs the first frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTests
{
	/// <summary>
	/// Reads the CarInfo of the car at index i of allCars.
	/// </summary>
	static CarInfo Info(CamGarage g, int i) { return g.allCars[i].GetComponent<CarInfo>(); }

	[Fact]
	public void OpeningShowsTheChosenCarWithItsInfoAndPaintsSavedColours()
	{
		Play.Fresh();
		// These are saved before the scene opens. The key for car1 is expected to paint
		// allCars[0], while index 1 keeps its 0.8 red.
		PlayerPrefs.SetInt("stars", 3);
		PlayerPrefs.SetFloat("color-car1-r", 0.2f);
		CamGarage g = Scenes.Garage();
		Host.RunFrame(1f / 60);

		Assert.True(g.allCars[0].activeSelf);
		Assert.False(g.allCars[1].activeSelf);
		Assert.Same(g.pointOn, g.allPoints[0].sprite);
		Assert.Same(g.pointOff, g.allPoints[1].sprite);
		Assert.Equal("Roadster", g.carName.text);
		Assert.Equal(new[] { 60f, 55f, 70f }, new[] { g.progressAcc.Value, g.progressSpeed.Value, g.progressHand.Value });
		Assert.Equal("or $0", g.txtStarU.text);
		Assert.Equal("$3000", g.txtStars[0].text);
		Assert.Equal(0.2f, Info(g, 0).MainTexture.color.r);
		Assert.Equal(0.8f, Info(g, 1).MainTexture.color.r);

		// The first-launch time is expected to be written once and kept when the garage opens
		// again.
		string firstLaunch = PlayerPrefs.GetString("secfirstlaunch");
		Scenes.Garage();
		Assert.Equal(firstLaunch, PlayerPrefs.GetString("secfirstlaunch"));
	}

	[Fact]
	public void BrowsingSwapsCarsWithTheAnimationAndIgnoresClicksDuringIt()
	{
		CamGarage g = Play.Garage();

		g.NextCar();
		// This second call falls inside the first swap and is expected to be ignored, so the
		// current car ends at 1, not 2. The old car's scale halves in 0.05 s.
		g.NextCar();
		Host.RunFrame(0.05f);
		Assert.Equal(0.5f, g.allCars[0].transform.localScale.x, 3);
		Host.RunSeconds(0.15f);

		Assert.Equal(1, g.currentCar);
		Assert.False(g.allCars[0].activeSelf);
		Assert.Equal(Vector3.one, g.allCars[1].transform.localScale);
		Assert.Same(g.pointOn, g.allPoints[1].sprite);
		Assert.Same(g.pointOff, g.allPoints[0].sprite);
		Assert.Equal("Muscle", g.carName.text);
	}

	[Fact]
	public void TheFirstAndLastCarStayPut()
	{
		CamGarage g = Play.Garage();
		// A step back at index 0 is expected to stay put, and four steps forward stop at index 3,
		// the last car.
		g.PreviousCar();
		Host.RunSeconds(0.2f);
		Assert.Equal(0, g.currentCar);
		for (int i = 0; i < 4; i++)
		{
			g.NextCar();
			Host.RunSeconds(0.2f);
		}
		Assert.Equal(3, g.currentCar);
		Assert.True(g.allCars[3].activeSelf);
	}

	[Fact]
	public void UnlockStatesShowTheirLockOrSelectTheCar()
	{
		CamGarage g = Play.Garage();
		PlayerPrefs.SetInt("iap-car3", 1);
		g.NextCar();
		Host.RunSeconds(0.1f);
		Assert.False(g.gameobjectLock.activeSelf);
		Host.RunSeconds(0.1f);
		Assert.True(g.gameobjectLock.activeSelf);
		Assert.Equal(1, Config.CAR);

		g.NextCar();
		Host.RunSeconds(0.2f);
		Assert.True(g.gameobjectLockTime.activeSelf);
		Assert.False(g.gameobjectLock.activeSelf);
		// A countdown just under 72 hours is expected, and it should change within a second.
		Assert.StartsWith("71h 59m 5", g.txtTimeUnlock.text);
		string before = g.txtTimeUnlock.text;
		Host.RunSeconds(1);
		Assert.NotEqual(before, g.txtTimeUnlock.text);

		g.NextCar();
		Host.RunSeconds(0.2f);
		Assert.True(g.gameobjectLockDate.activeSelf);
		Assert.False(g.gameobjectLockTime.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("car"));

		PlayerPrefs.SetInt("iap-car2", 1);
		for (int i = 0; i < 2; i++)
		{
			g.PreviousCar();
			Host.RunSeconds(0.2f);
		}
		Assert.False(g.gameobjectLock.activeSelf);
		// Config.CAR and the saved car run one above the allCars index: selecting index 1 stores
		// 2. Selecting also stores the car's colour, here red 0.8.
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("color-r"));
	}

	[Fact]
	public void ATimeLockThatHasRunOutSelectsTheCar()
	{
		Play.Fresh();
		// The first launch is placed four days back in seconds (4 * 86400), past the roughly
		// 72-hour countdown, so index 2 should open already selected.
		double fourDaysAgo = (DateTime.UtcNow - new DateTime(2010, 1, 1)).TotalSeconds - 4 * 86400;
		PlayerPrefs.SetString("secfirstlaunch", fourDaysAgo.ToString());
		CamGarage g = Scenes.Garage();
		Host.RunFrame(1f / 60);
		g.NextCar();
		Host.RunSeconds(0.2f);
		g.NextCar();
		Host.RunSeconds(0.5f);

		Assert.Equal(3, Config.CAR);
		Assert.Equal(3, PlayerPrefs.GetInt("car"));
		Assert.False(g.gameobjectLockTime.activeSelf);
	}

	[Fact]
	public void BuyingWithMoneyGrantsTheCarOnlyWhenThereIsEnough()
	{
		Play.Fresh();
		// 19 is short and 25 leaves 5, so the car at index 1 costs 20 here.
		PlayerPrefs.SetInt("stars", 19);
		CamGarage g = Scenes.Garage();
		Host.RunFrame(1f / 60);
		g.NextCar();
		Host.RunSeconds(0.3f);

		g.clickStarCar();
		Assert.Equal("You have not enough money", Config.myToast.lastMessage);
		Assert.Equal(19, Config.STARS);
		Assert.Equal(0, PlayerPrefs.GetInt("iap-car2"));

		Config.STARS = 25;
		g.clickStarCar();
		Assert.Equal(5, Config.STARS);
		Assert.Equal(5, PlayerPrefs.GetInt("stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-car2"));
		Assert.Equal(2, Config.CAR);
		Assert.False(g.gameobjectLock.activeSelf);
		Assert.Equal("$5000", g.txtStars[0].text);
	}

	[Fact]
	public void TheStoreAnswersUnpaidAndDebugGrantsWithoutIt()
	{
		CamGarage g = Play.Garage();
		g.NextCar();
		Host.RunSeconds(0.3f);

		// Buying through the store only sends the sku "car2" and grants nothing until answered.
		// With Config.DEBUG on, the purchase is granted at once.
		g.clickBuyCar();
		Assert.Equal("car2", g.myIap.lastSku);
		Assert.Equal(0, PlayerPrefs.GetInt("iap-car2"));
		Assert.Equal(1, Config.CAR);

		Config.DEBUG = true;
		g.clickBuyCar();
		Config.DEBUG = false;
		Assert.Equal(1, PlayerPrefs.GetInt("iap-car2"));
		Assert.Equal(2, Config.CAR);

		PlayerPrefs.SetInt("iap-color", 0);
		g.retourPurchaseOK("color", true);
		Assert.Equal(1, PlayerPrefs.GetInt("iap-color"));
		Assert.False(g.guiColorPickLock.gameObject.activeSelf);
	}

	[Fact]
	public void TheColourWheelGrowsPaintsFromItsPixelsKeepsToItsRimAndShrinks()
	{
		CamGarage g = Play.Garage();
		// Red holds x / 280 and green holds y / 280, so the colour read back names the pixel that
		// was sampled.
		for (int x = 0; x < 280; x++)
			for (int y = 0; y < 280; y++)
				g.txtColorPick.SetPixel(x, y, new Color(x / 280f, y / 280f, 0));
		Rect small = g.guiColorPick.pixelInset;

		Host.PressMouse(new Vector2(small.x + 10, small.y + 10));
		Host.RunFrame(1f / 60);
		Rect big = g.guiColorPick.pixelInset;
		Assert.Equal(small.width * 2.5f, big.width, 3);
		// Half the wheel's width and a quarter of its height sample pixel (140, 70), giving red
		// 0.5 and green 70 / 280 = 0.25. Green is saved for the car and as the current colour.
		Host.MoveMouse(new Vector2(big.x + big.width / 2, big.y + big.height / 4));
		Host.RunFrame(1f / 60);
		Assert.Equal(new Color(0.5f, 70 / 280f, 0), Info(g, 0).MainTexture.color);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("color-car1-g"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("color-g"));

		// Three widths to the right is expected to clamp to pixel 277, not past the wheel's rim.
		Host.MoveMouse(new Vector2(big.x + big.width * 3, big.y + big.height / 2));
		Host.RunFrame(1f / 60);
		Assert.Equal(277 / 280f, Config.COLORCAR.r);

		Host.ReleaseMouse(Vector2.zero);
		Host.RunFrame(1f / 60);
		Assert.Equal(small, g.guiColorPick.pixelInset);

		PlayerPrefs.SetInt("iap-color", 0);
		// With the colour unlock gone, a press is expected to show the lock and leave the wheel
		// small.
		Host.PressMouse(new Vector2(small.x + 10, small.y + 10));
		Host.RunFrame(1f / 60);
		Assert.True(g.gameobjectLockColor.activeSelf);
		Assert.Equal(small, g.guiColorPick.pixelInset);
	}

	[Fact]
	public void TheCameraOrbitsWithinItsPitchTurnsOnItsOwnAndLooksAtTheCar()
	{
		CamGarage g = Play.Garage();
		Transform cam = g.transform;
		Vector3 car = new Vector3(0, 0.5f, 0);
		Host.PressMouse(new Vector2(400, 300));
		Host.RunFrame(1f / 60);
		Host.MoveMouse(new Vector2(300, -700));
		Host.RunFrame(1f / 60);
		Assert.Equal(0.5f + 5.6f * 0.4922f, cam.position.y, 2);
		Host.MoveMouse(new Vector2(300, 2000));
		Host.RunFrame(1f / 60);
		Assert.Equal(0.5f + 5.6f * 0.0783f, cam.position.y, 2);

		// After release the camera turns on its own. (turned + 540) % 360 - 180 wraps the angle
		// into [-180, 180), so a turn of 350 reads as -10.
		Host.ReleaseMouse(new Vector2(300, 2000));
		Host.RunFrame(1f / 60);
		float yaw = (float)Math.Atan2(cam.position.x, cam.position.z);
		Host.RunSeconds(1);
		float turned = (float)(Math.Atan2(cam.position.x, cam.position.z) - yaw) * 180 / Mathf.PI;
		Assert.Equal(-10, (turned + 540) % 360 - 180, 0);
		Vector3 look = cam.rotation * Vector3.forward;
		// The camera's forward axis is expected within 0.001 of the unit vector toward the car at
		// height 0.5.
		Assert.True((look - (car - cam.position).normalized).magnitude < 1e-3f);
	}

	[Fact]
	public void LeavingKeepsTheMusicPositionAndAsksForTheScene()
	{
		Play.Fresh();
		Config.AudioTime = 12;
		CamGarage g = Scenes.Garage();
		AudioSource music = g.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Host.RunSeconds(1);

		g.clickPlay();
		// One second of play from 12 is expected to be saved as about 13 when leaving.
		Assert.Equal(13, Config.AudioTime, 1);
		Assert.Equal("FreeFlight", SceneManager.loadedScene);
		Host.PressKey(KeyCode.Escape);
		Host.RunFrame(1f / 60);
		Assert.Equal("Menu", SceneManager.loadedScene);
		// The opened address is expected to be the store page built from Config.BundleID.
		g.clickUpdateGame();
		Assert.Equal("market://details?id=" + Config.BundleID, Application.openedURL);

		Config.muteMusic = true;
		Assert.False(Scenes.Garage().GetComponent<AudioSource>().isPlaying);
		Config.muteMusic = false;
	}

	[Fact]
	public void AResumeKeepsSoundPausedOnlyWhenAllIsMuted()
	{
		Play.Fresh();
		Config.muteAll = true;
		AudioListener.pause = false;
		Scenes.Garage();
		Host.RunFrame(1f / 60);
		Host.Pause(true);
		Host.Pause(false);
		// With all sound muted, a resume is expected to keep the listener paused.
		Assert.True(AudioListener.pause);

		Play.Garage();
		// A fresh garage is expected to leave sound unpaused, and a resume to keep it so.
		Assert.False(AudioListener.pause);
		Host.Pause(true);
		Host.Pause(false);
		Assert.False(AudioListener.pause);
	}
}
