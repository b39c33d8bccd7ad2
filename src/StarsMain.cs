using UnityEngine;

/// <summary>
/// Parent of the stars shown over the start points in free roam.
/// </summary>
public class StarsMain : MonoBehaviour
{
	public void ActiveAllStars(bool show)
	{
		foreach (Transform star in transform)
			star.gameObject.SetActive(show);
	}
}
