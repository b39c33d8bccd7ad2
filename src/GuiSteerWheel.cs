/*
 * Works as a steering wheel. Turning the finger around the inset centre accumulates into
 * wheelAngle, clamped to ±maximumAngle, and position is that angle divided by maximumAngle, giving
 * -1..1. StartMe hides the GUITexture and OnGUI draws its texture rotated instead. While status is
 * 0, Update turns the wheel back toward zero at wheelFreeSpeed degrees per second.
 */
using System;
using UnityEngine;

public class GuiSteerWheel : MonoBehaviour
{
	public float maximumAngle = 200f;

	public float wheelFreeSpeed = 800f;

	private Texture wheelTexture;

	private float wheelAngle;

	private Rect wheelPosition;

	private float wheelTempAngle;

	private GUITexture myGui;

	private Vector2 guiCenter;

	private Vector2 wheelCenter;

	public float position;

	public Rect touchZone;

	public int status;

	public bool Normalize;

	private int lastFingerId = -1;

	private bool isActive;

	private float touchZoneHDiv2;

	private float touchZoneWDiv2;

	private Color colorAlpha;

	private void Awake()
	{
		colorAlpha = new Color(1f, 1f, 1f, 0.8627451f);
	}

	public void StartMe()
	{
		isActive = true;
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);
		// OnGUI measures y from the top, so the centre and the draw rect are flipped. Screen
		// height 768, inset y 50 and height 200 give a rect top of 518 and a pivot y of 618.
		wheelCenter = new Vector2(touchZone.x + touchZoneWDiv2, Screen.height - touchZone.y - touchZoneHDiv2);
		wheelPosition = touchZone;
		wheelPosition.y = Screen.height - touchZone.y - touchZone.height;
		wheelAngle = 0f;
		wheelTexture = myGui.texture;
		myGui.enabled = false;
	}

	public void ResetPad()
	{
		lastFingerId = -1;
		status = 0;
		position = 0f;
	}

	public void setActive(bool b)
	{
		isActive = b;
		if (!b)
		{
			ResetPad();
		}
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
			// Vector2.Angle is unsigned, 0..180 from up; the side of the centre sets the sign in
			// TurnWheel.
			wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - guiCenter);
		}
		else if (lastFingerId == touch.fingerId)
		{
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				status = 2;
				TurnWheel(touch.position);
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
		position = wheelAngle / maximumAngle;
	}

	private void Update()
	{
		if (status == 0 && !Mathf.Approximately(0f, wheelAngle))
		{
			float step = wheelFreeSpeed * Time.deltaTime;
			if (Mathf.Abs(step) > Mathf.Abs(wheelAngle))
			{
				wheelAngle = 0f;
			}
			else if (wheelAngle > 0f)
			{
				wheelAngle -= step;
			}
			else
			{
				wheelAngle += step;
			}
		}
	}

	private void TurnWheel(Vector2 touchPosition)
	{
		float angle = Vector2.Angle(Vector2.up, touchPosition - guiCenter);
		// Within a tenth of the inset width from the centre (20 px for width 200), the turn is
		// ignored, but the last angle is still updated below.
		if (Vector2.Distance(touchPosition, guiCenter) > touchZone.width * 0.1f)
		{
			// On the right side the unsigned angle grows when moving clockwise, and on the left
			// side when moving counterclockwise. The sign flip makes clockwise positive on both
			// sides, so on the right, going from 30 to 50 adds 20.
			if (touchPosition.x > guiCenter.x)
			{
				wheelAngle += angle - wheelTempAngle;
			}
			else
			{
				wheelAngle -= angle - wheelTempAngle;
			}
		}
		if (wheelAngle > maximumAngle)
		{
			wheelAngle = maximumAngle;
		}
		else if (wheelAngle < -maximumAngle)
		{
			wheelAngle = -maximumAngle;
		}
		wheelTempAngle = angle;
	}

	private void OnGUI()
	{
		// The matrix is saved and restored so the rotation applies only to this texture.
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(wheelAngle, wheelCenter);
		GUI.color = colorAlpha;
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = matrix;
	}
}
