/*
 * Uses the same finger tracking as the texture-based button, but StartMe copies the hit zone from
 * myRect, so myRect must already hold screen pixels with the origin at the bottom left.
 */
using System;
using UnityEngine;

public class GuiButtonRect : MonoBehaviour
{
	public Rect myRect;

	public Rect touchZone;

	public int status;

	public bool left;

	public bool up;

	private int lastFingerId = -1;

	private bool isActive = true;

	public void StartMe()
	{
		isActive = true;
		touchZone = myRect;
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
			// left and up record which half the first touch hit. For a zone at x 100 and width
			// 200, a touch at x 180 gives 80 < 100, so left is true. Touch y grows upward, so up
			// means the lower half.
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
