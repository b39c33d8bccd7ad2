using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's shared state between scenes. The start component (InitGame) loads the saved part:
/// STARS "stars", CAR "car", COLORCAR "color-r/g/b" and nbMissionFinished "missionfinished".
/// </summary>
public static class Config
{
	// Neutral store id of the game, opened by the garage's update button.
	public static string BundleID = "com.example.cargame";

	public static bool DEBUG = false;

	// One interstitial every PubHz missions; must stay above 0.
	public static int PubHz = 3;

	public static int STARS;

	// 1-based index of the chosen garage car.
	public static int CAR = 1;

	public static Color COLORCAR = new Color(1, 1, 1);

	public static float AudioTime;

	public static bool muteAll;

	public static bool muteMusic;

	public static Toast myToast;

	public static float WidthRatio = 1;

	public static List<OneMission> AllMissions;

	public static OneMission currentMISSION;

	public static int nbMission;

	public static int nbMissionFinished;

	// Missions closed since the start, for the interstitial rhythm.
	public static int nbMissionJouer;

	public static bool missionTutorial;

	public static int Step;

	public static int MissionStep;

	public static int winNbStar;

	public static float winScore;

	public static Player MyPlayer;

	public static GameObject AllControl;

	public static bool showGUI = true;

	public static float refreshObjectQualityTime;

	// Vector3.zero and Quaternion.identity mean nothing is forced after a win.
	public static Vector3 ForcePositionCopter = Vector3.zero;

	public static Quaternion ForceRotationCopter = Quaternion.identity;
}
