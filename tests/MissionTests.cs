/*
 * Drives the free-roam mission flow through ManageMission and checks what it leaves in Config,
 * PlayerPrefs and the active scene objects. Each test starts from Play.FreeFlight, or sets saved
 * progress between Play.Fresh and Scenes.FreeFlight and then runs one frame so the scene's start
 * code reads it. The helpers below follow the order a player goes through: trigger a start point,
 * wait for the mission box, launch, then win, lose or abort. Timed steps are advanced with
 * Host.RunSeconds, so each wait is chosen to land just past the delay that the next assertions
 * depend on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// Start points are collected including inactive children, so hidden start points still count.
	/// Mission id 1 is at index 0, so id 6 reads element 5.
	/// </summary>
	static StartMission Point(ManageMission m, int id) { return m.GetComponentsInChildren<StartMission>(true)[id - 1]; }

	/// <summary>
	/// GameObject.Find returns only active objects, and Unity's implicit bool turns a miss into
	/// false, so this checks that an object is on screen, not merely that it exists.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name); }

	// The car drives into the start point, and the player launches the mission from the box.
	static void Launch(ManageMission m, int id)
	{
		// The trigger handler is called directly with the player's collider, instead of waiting
		// for physics to detect the overlap.
		Point(m, id).OnTriggerEnter(Config.MyPlayer.GetComponent<Collider>());
		// 1.6 seconds is just past the box delay: the loading test finds no box at 1.4 seconds and
		// finds its text at 1.6.
		Host.RunSeconds(1.6f);
		m.onClickLaunchMission();
	}

	static void Win(ManageMission m, int id, int stars)
	{
		Launch(m, id);
		// Set before WinMission, because the saved stars and the win dialog follow this value, as
		// the winning tests check.
		Config.winNbStar = stars;
		m.WinMission();
		// 1.1 seconds lets the win dialog appear before anything clicks on it.
		Host.RunSeconds(1.1f);
	}

	[Fact]
	public void FreeRoamStartsAtTheNearestRespawnWithStartPointsStarsAndSavedStars()
	{
		Play.Fresh();
		// mission_3 is the save key for mission id 3, which ends up in tabStar at index 2.
		PlayerPrefs.SetInt("mission_3", 2);
		ManageMission m = Scenes.FreeFlight();
		Host.RunFrame(1f / 60);

		Assert.Equal(Point(m, 8).ReSpawn.position, Config.MyPlayer.transform.position);
		// Start points and stars stay visible up to the last mission even when no progress is
		// saved.
		Assert.True(Shown("StartMission20") && Shown("MainStar20"));
		Assert.Equal(2, m.tabStar[2]);
	}

	[Fact]
	public void EnteringAStartPointOffersTheMissionAndLaunchingSetsItUp()
	{
		ManageMission m = Play.FreeFlight();
		Point(m, 6).OnTriggerEnter(Config.MyPlayer.GetComponent<Collider>());
		// Entering a start point takes the controls away, switches the step to loading and raises
		// the drag to 0.5 while the box is pending.
		Assert.False(Config.AllControl.activeSelf);
		Assert.Equal((int)StepGame.LoadingMission, Config.Step);
		Assert.Equal(0.5f, Config.MyPlayer.GetComponent<Rigidbody>().drag);
		Host.RunSeconds(1.4f);
		Assert.False(Shown("MissionBox"));
		Host.RunSeconds(0.2f);
		Assert.Equal("Pimp my ride", GameObject.Find("Line1").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Finish the Slalom", GameObject.Find("Line2").GetComponent<UnityEngine.UI.Text>().text);

		m.onClickLaunchMission();
		Assert.Equal(Point(m, 6).SpawnStart.position, Config.MyPlayer.transform.position);
		Assert.True(Shown("M6-prefab"));
		// Once launched, the other start points, their stars and the box are hidden; mission 1's
		// objects serve as the example.
		Assert.False(Shown("StartMission1") || Shown("MainStar1") || Shown("MissionBox"));
		Assert.Equal(240, Config.MyPlayer.carPhysics.GetMaxspeed());
		Assert.False(Shown("TrafficCarsContainer") || Shown("RoadBlock"));
		Assert.Equal(4, Camera.main.GetComponent<CameraMove>().AngleDefault);
		Assert.False(GameObject.Find("MapButton").GetComponent<MapGui>().isActive);
		Assert.Equal(2, Config.MissionStep);
		Assert.True(Config.AllControl.activeSelf);
	}

	[Fact]
	public void AbortingWhileLoadingCancelsTheBoxAndRespawns()
	{
		ManageMission m = Play.FreeFlight();
		Point(m, 6).OnTriggerEnter(Config.MyPlayer.GetComponent<Collider>());
		Host.RunSeconds(0.5f);
		m.onClickAbortMission();
		Host.RunSeconds(1.5f);

		Assert.False(Shown("MissionBox"));
		Assert.Equal((int)StepGame.Normal, Config.Step);
		// Aborting during loading returns the car to the same respawn as a fresh start, not to the
		// respawn of point 6.
		Assert.Equal(Point(m, 8).ReSpawn.position, Config.MyPlayer.transform.position);
	}

	[Fact]
	public void AbortingAMissionUndoesItsSettings()
	{
		ManageMission m = Play.FreeFlight();
		Launch(m, 6);
		m.onClickAbortMission();

		// After a launch, aborting uses the launched mission's own respawn and restores the
		// free-roam speed, traffic, camera angle and mission step.
		Assert.Equal(Point(m, 6).ReSpawn.position, Config.MyPlayer.transform.position);
		Assert.False(Shown("M6-prefab"));
		Assert.Equal(180, Config.MyPlayer.carPhysics.GetMaxspeed());
		Assert.True(Shown("TrafficCarsContainer") && Shown("RoadBlock") && Shown("StartMission6"));
		Assert.Equal(8, Camera.main.GetComponent<CameraMove>().AngleDefault);
		Assert.Equal(0, Config.MissionStep);
	}

	[Fact]
	public void WinningShowsTheDialogSavesTheStarsAndGoesBackToFreeRoam()
	{
		ManageMission m = Play.FreeFlight();
		WinGui win = GameObject.Find("WinBox").GetComponent<WinGui>();
		Launch(m, 3);
		Config.winNbStar = 2;
		Config.winScore = 45;
		m.WinMission();
		Assert.False(Config.AllControl.activeSelf);
		Host.RunSeconds(1.1f);

		Assert.True(Shown("WinPanel"));
		Assert.Equal("Mission  Completed !", Camera.main.GetComponent<Write>().message);
		// Two of the three stars are lit for a winNbStar of 2.
		Assert.Equal(new[] { win.StarOn, win.StarOn, win.StarOff }, new[] { win.Star1.sprite, win.Star2.sprite, win.Star3.sprite });
		Assert.Equal("Time : 45 sec", win.myScore.text);
		Assert.Equal(": Achieve the Mission", win.goalScore1.text);
		Assert.Equal(": Time <= 48 sec", win.goalScore2.text);
		Assert.Equal(": No Cones touched", win.goalScore3.text);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_3"));
		Assert.Equal(2, Config.STARS);
		Assert.Equal(1, PlayerPrefs.GetInt("missionfinished"));
		// Stars start at zero scale and grow in: one second later the first is about 0.6, compared
		// to one decimal, and by 1.5 seconds the third is at full size.
		Assert.Equal(Vector3.zero, win.Star1.rectTransform.localScale);
		Host.RunSeconds(1);
		Assert.Equal(0.6f, win.Star1.rectTransform.localScale.x, 1);
		Host.RunSeconds(0.5f);
		Assert.Equal(Vector3.one, win.Star3.rectTransform.localScale);

		// When set, the forced position and rotation are where closing the win dialog places the
		// car; both are then reset, so they apply only once.
		Config.ForcePositionCopter = new Vector3(1, 2, 3);
		Config.ForceRotationCopter = Quaternion.Euler(0, 45, 0);
		m.onClickWinEndMission();
		Assert.Equal(new Vector3(1, 2, 3), Config.MyPlayer.transform.position);
		// Quaternions are compared with Unity's ==, which tolerates float error, instead of exact
		// equality.
		Assert.True(Config.MyPlayer.transform.rotation == Quaternion.Euler(0, 45, 0));
		Assert.Equal(Vector3.zero, Config.ForcePositionCopter);
		Assert.True(Config.ForceRotationCopter == Quaternion.identity);
		Assert.False(Shown("WinPanel") || Shown("M3-prefab"));
		Assert.True(Shown("StartMission3"));
		Assert.Equal(0, Config.MissionStep);
	}

	[Fact]
	public void StarsAreSavedOnlyWhenBetterAndTheAchievementComesAtFive()
	{
		Play.Fresh();
		// Four finished missions are saved, so the first win brings the count to five and shows
		// the achievement.
		PlayerPrefs.SetInt("missionfinished", 4);
		ManageMission m = Scenes.FreeFlight();
		Host.RunFrame(1f / 60);
		Win(m, 3, 2);
		m.onClickWinEndMission();
		Assert.True(Shown("Achievement(Clone)"));
		// A worse replay leaves both the saved stars and the star total at 2.
		Win(m, 3, 1);
		m.onClickWinEndMission();
		Assert.Equal(2, PlayerPrefs.GetInt("mission_3"));
		Assert.Equal(2, Config.STARS);
		// A better replay raises both to 3 without counting mission 3 as finished again, so the
		// count stays at 5.
		Win(m, 3, 3);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_3"));
		Assert.Equal(3, Config.STARS);
		Assert.Equal(5, Config.nbMissionFinished);
	}

	[Fact]
	public void RetryingAWonMissionLoadsItAgainAndClosingsShowAnInterstitialEveryPubHz()
	{
		ManageMission m = Play.FreeFlight();
		AdmobController admob = GameObject.Find("Admob").GetComponent<AdmobController>();
		var shownAt = new System.Collections.Generic.List<int>();
		// Each pass wins mission 3, retries, then aborts. A close is recorded when the ad
		// controller's shown counter has gone up since the last record.
		for (int close = 1; close <= 2 * Config.PubHz; close++)
		{
			Win(m, 3, 1);
			m.onClickRetryMission();
			Assert.False(Shown("M3-prefab"));
			Assert.True(Shown("MissionBox"));
			Assert.Equal(3, Config.currentMISSION.Id);
			if (admob.shown > shownAt.Count)
				shownAt.Add(close);
			m.onClickAbortMission();
		}
		// The first interstitial comes at the second close and the next one PubHz closes later;
		// with a PubHz of 3 those would be closes 2 and 5.
		Assert.Equal(new[] { 2, 2 + Config.PubHz }, shownAt);
	}

	[Fact]
	public void LosingRetriesOrAbortsAndPutsTheDragBack()
	{
		ManageMission m = Play.FreeFlight();
		Rigidbody body = Config.MyPlayer.GetComponent<Rigidbody>();
		Launch(m, 3);
		m.LostMission();
		Assert.True(Shown("LostPanel"));
		// The raised drag lasts through the loss and drops back to 0.05 on retry, which reopens
		// the box for the same mission.
		Assert.Equal(0.5f, body.drag);
		m.onClickLostEndRetry();
		Assert.False(Shown("LostPanel") || Shown("M3-prefab"));
		Assert.Equal(0.05f, body.drag);
		Assert.True(Shown("MissionBox"));

		m.onClickLaunchMission();
		m.LostMission();
		m.onClickLostEndAbort();
		Assert.Equal(Point(m, 3).ReSpawn.position, Config.MyPlayer.transform.position);
		Assert.False(Shown("M3-prefab"));

		// With no mission running after the abort, retrying a loss from this spot respawns the car
		// at start point 12's respawn and offers no box.
		Config.MyPlayer.transform.position = new Vector3(60, 0, 120);
		m.LostMission();
		m.onClickLostEndRetry();
		Assert.Equal(Point(m, 12).ReSpawn.position, Config.MyPlayer.transform.position);
		Assert.False(Shown("MissionBox"));
	}

	[Fact]
	public void RefuellingWarnsThenOffersTheRefuelBox()
	{
		ManageMission m = Play.FreeFlight();
		Write write = Camera.main.GetComponent<Write>();
		m.LoadingRefuel();
		Assert.Equal("Need gas !", write.message);
		Assert.False(Config.AllControl.activeSelf);
		// Within 1.9 seconds, the gas warning clears and the refuel box appears.
		Host.RunSeconds(1.9f);
		Assert.Equal("", write.message);
		Assert.True(Shown("RefuelBox"));

		m.onClickLoadingRefuelEnd();
		Assert.False(Shown("RefuelBox"));
		Assert.True(Config.AllControl.activeSelf);
		Assert.Equal((int)StepGame.Normal, Config.Step);
	}

	[Fact]
	public void DirectLaunchAndTheTutorialStartTheirMissionAtOnce()
	{
		Play.Fresh();
		ManageMission m = Scenes.FreeFlight();
		// Both flags must be set before the first frame, because that frame starts mission 6. With
		// DirectWin, the mission is still running at 4.9 seconds and is in the win step by 5.1.
		m.DirectLaunch = true;
		m.DirectWin = true;
		Host.RunFrame(1f / 60);
		Assert.Equal(2, Config.MissionStep);
		Assert.Equal(6, Config.currentMISSION.Id);
		Host.RunSeconds(4.9f);
		Assert.Equal(2, Config.MissionStep);
		Host.RunSeconds(0.2f);
		Assert.Equal((int)StepGame.Win, Config.Step);

		Config.missionTutorial = true;
		Scenes.FreeFlight();
		Host.RunFrame(1f / 60);
		// Cleared right after the first frame, which is all the tutorial needs to start mission 1,
		// so the flag doesn't reach later tests.
		Config.missionTutorial = false;
		Assert.Equal(1, Config.currentMISSION.Id);
		Assert.True(Shown("M1-prefab"));
	}

	[Fact]
	public void FollowMissionsRepeatTheirThresholdsInTheirOptions()
	{
		InitMissions.setAllMissions();
		// For these two mission types, opt1 and opt2 must equal the 3-star and 2-star thresholds.
		foreach (OneMission follow in Config.AllMissions.Where(o => o.Type == (int)TypeMission.MaxDistOppo || o.Type == (int)TypeMission.FollowCopter))
			Assert.Equal((follow.star3, follow.star2), (follow.opt1, follow.opt2));
	}
}
