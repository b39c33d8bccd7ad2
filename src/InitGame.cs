using UnityEngine;

/// <summary>
/// The start component, first in each scene: loads the saved progress into Config and fills the
/// missions before any other script wakes.
/// </summary>
public class InitGame : MonoBehaviour
{
	private void Awake()
	{
		Config.STARS = PlayerPrefs.GetInt("stars", 0);
		Config.CAR = PlayerPrefs.GetInt("car", 1);
		Config.COLORCAR = new Color(PlayerPrefs.GetFloat("color-r", 1), PlayerPrefs.GetFloat("color-g", 1), PlayerPrefs.GetFloat("color-b", 1));
		Config.nbMissionFinished = PlayerPrefs.GetInt("missionfinished", 0);
		InitMissions.setAllMissions();
		// The dialogs are laid out for a 1280 px wide screen.
		Config.WidthRatio = Screen.width / 1280f;
		Config.myToast = new Toast();
	}
}
