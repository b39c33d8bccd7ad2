using UnityEngine;

/// <summary>
/// Holds the dialog panels; WinGui, below it, opens and closes the win panel through it.
/// </summary>
public class ManageDialog : MonoBehaviour
{
	public GameObject winPanel;

	public void showWin(bool show)
	{
		winPanel.SetActive(show);
	}
}
