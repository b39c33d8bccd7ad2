/*
 * Gives a left/right input in -1..1 that ramps instead of jumping. UpdateMe sets a target of ±1
 * from the side of the zone centre the tracked finger is on and moves position toward it. Update
 * pulls position back to 0 each frame while status is 0. StartMe must run first so the centre is
 * known.
 */
using System;
using UnityEngine;

public class GuiPadHorizontale : MonoBehaviour
{
	private GUITexture myGui;

	private Vector2 guiCenter;

	public Vector2 position;

	private Vector2 targetPosition;

	public Rect touchZone;

	public int status;

	private bool isActive;

	private float touchZoneHDiv2;

	private float touchZoneWDiv2;

	private int lastFingerId = -1;

	public void StartMe()
	{
		isActive = true;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);
	}

	public void ResetPad()
	{
		lastFingerId = -1;
		status = 0;
		targetPosition = Vector2.zero;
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
		else
		{
			return;
		}
		// Mathf.Sign returns 1 for zero, so a touch exactly on the centre counts as right.
		targetPosition.x = Mathf.Sign(touch.position.x - guiCenter.x);
		if (position.x > targetPosition.x)
		{
			// Moves 2.2 units per second and snaps at the target, so going from 0 to 1 takes about
			// 0.45 s. Position only moves on calls that receive this finger's touch.
			position.x -= Time.deltaTime * 2.2f;
			if (position.x < targetPosition.x)
			{
				position.x = targetPosition.x;
			}
		}
		else if (position.x < targetPosition.x)
		{
			position.x += Time.deltaTime * 2.2f;
			if (position.x > targetPosition.x)
			{
				position.x = targetPosition.x;
			}
		}
	}

	private void Update()
	{
		// Release alone leaves status at 5, so this return to centre starts only after ResetPad or
		// setActive(false). At 8 per second, a value of 1 reaches 0 in 0.125 s.
		if (status == 0 && !Mathf.Approximately(0f, position.x))
		{
			float step = 8f * Time.deltaTime;
			if (Mathf.Abs(step) > Mathf.Abs(position.x))
			{
				position.x = 0f;
			}
			else if (position.x > 0f)
			{
				position.x -= step;
			}
			else
			{
				position.x += step;
			}
		}
	}

	public void setActive(bool b)
	{
		isActive = b;
		if (!b)
		{
			ResetPad();
		}
	}
}
