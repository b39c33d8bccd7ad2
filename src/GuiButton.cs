/*
 * Tracks one finger on a button drawn by a GUITexture: StartMe must run first to build the pixel
 * hit zone, then the caller passes each touch to UpdateMe. status becomes 1 when a touch begins
 * inside, 2 while that finger stays down, 5 once it ends, and returns to 0 only through
 * ResetButton.
 */
using System;
using UnityEngine;

public class GuiButton : MonoBehaviour
{
	private GUITexture myGui;

	public Rect touchZone;

	public int status;

	public bool left;

	public bool up;

	private int lastFingerId = -1;

	private bool isActive = true;

	public void StartMe()
	{
		isActive = true;
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		// The transform position is in viewport units, so x 0.5 on a 1024-wide screen shifts the
		// zone 512 pixels.
		touchZone.x += transform.position.x * Screen.width;
		touchZone.y += transform.position.y * Screen.height;
	}

	public void ResetButton()
	{
		lastFingerId = -1;
		status = 0;
	}

	public void UpdateMe(Touch touch)
	{
		if (!isActive)
		{
			return;
		}
		if (touch.phase == TouchPhase.Began && touchZone.Contains(touch.position))
		{
			status = 1;
			lastFingerId = touch.fingerId;
			if (touch.position.x - touchZone.x < touchZone.width / 2f)
			{
				left = true;
			}
			else
			{
				left = false;
			}
			if (touch.position.y - touchZone.y < touchZone.height / 2f)
			{
				up = true;
			}
			else
			{
				up = false;
			}
		}
		else if (lastFingerId == touch.fingerId)
		{
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				status = 2;
			}
			else
			{
				status = 5;
			}
		}
	}

	public void setActive(bool b)
	{
		isActive = b;
		if (!b)
		{
			ResetButton();
		}
	}
}
