using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The box that opens before a mission (box 0: its two lines, Launch and Abort buttons) or when
/// the fuel is out (box 1: the refuel button). The buttons call ManageMission.
/// </summary>
public class LoadingMissionGui : MonoBehaviour
{
	public GameObject missionBox;

	public GameObject refuelBox;

	public Text line1;

	public Text line2;

	public void showLoadingMission(bool show, int box)
	{
		if (box == 0)
		{
			if (show)
			{
				line1.text = Config.currentMISSION.line1;
				line2.text = Config.currentMISSION.line2;
			}
			missionBox.SetActive(show);
		}
		else
			refuelBox.SetActive(show);
	}
}
