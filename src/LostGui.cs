using UnityEngine;

/// <summary>
/// The mission-lost box; its buttons call ManageMission.onClickLostEndRetry and
/// onClickLostEndAbort.
/// </summary>
public class LostGui : MonoBehaviour
{
	public GameObject lostPanel;

	public void showLost(bool show)
	{
		lostPanel.SetActive(show);
	}
}
