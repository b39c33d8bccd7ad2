using UnityEngine;

// Loads a scene of the example on a fresh install: no saved progress, nothing left in Config
// from another test.
static class Play
{
	public static void Fresh()
	{
		PlayerPrefs.DeleteAll();
		Config.DEBUG = false;
		Config.missionTutorial = false;
		Config.muteAll = false;
		Config.muteMusic = false;
		Config.AudioTime = 0;
		Config.nbMissionJouer = 0;
		Config.ForcePositionCopter = Vector3.zero;
		Config.ForceRotationCopter = Quaternion.identity;
	}

	public static CamGarage Garage()
	{
		Fresh();
		CamGarage garage = Scenes.Garage();
		Host.RunFrame(1f / 60);
		return garage;
	}

	// Both run the scene's first frame, as Unity does before a player can press anything.
	public static ManageMission FreeFlight()
	{
		Fresh();
		ManageMission manage = Scenes.FreeFlight();
		Host.RunFrame(1f / 60);
		return manage;
	}
}
