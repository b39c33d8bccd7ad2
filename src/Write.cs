using UnityEngine;

/// <summary>
/// The on-screen message, on the main camera.
/// </summary>
public class Write : MonoBehaviour
{
	public string message = "";

	// Set while the message explains why a mission failed.
	public bool hasFailedExplication;

	public void Clear()
	{
		message = "";
	}

	public void ecrireLimit(bool show, string text)
	{
		message = show ? text : "";
	}

	// The message stays seconds seconds, or until cleared when seconds is 0.
	public void ecrireMission(string text, int seconds)
	{
		message = text;
		if (seconds > 0)
			Invoke("Clear", seconds);
	}
}
