/*
 * Works as a two-axis stick. UpdateMe turns the tracked finger into position x and y, each clamped
 * to -1..1 against the inset's half sizes, and moves a child MobilePad knob to follow it. With
 * isCircle the knob stays inside a circle whose radius is half the inset height; otherwise it
 * stays inside the inset rectangle. The output is clamped per axis in both modes. StartMe(sizePad)
 * must run first and requires that child.
 */
using System;
using UnityEngine;

public class GuiPadXY : MonoBehaviour
{
	private GUITexture myGui;

	private Vector2 guiCenter;

	public Vector2 position;

	private Vector2 targetPosition;

	public Rect touchZone;

	public int status;

	private int lastFingerId = -1;

	private bool isActive;

	private GUITexture guiMobilePad;

	private GUITexture guiMobileTige;

	private float mobilePadWidth;

	private float mobilePadWidthDIV2;

	private float mobilePadYcenter;

	private float mobilePadXcenter;

	private Rect MobilePadRect;

    private float touchZoneHDiv2;

	private float touchZoneWDiv2;

	private Vector2 cercleMobilePad;
    
    private float cercleMobilePadRayon;

    public bool isCircle =true;
    
    public void StartMe(float sizePad)
	{
		isActive = true;
		position = Vector2.zero;
		targetPosition = Vector2.zero;
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		touchZoneWDiv2 = touchZone.width * 0.5f;
		touchZoneHDiv2 = touchZone.height * 0.5f;
		guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);
		guiMobilePad = (GUITexture)transform.FindChild("MobilePad").GetComponent(typeof(GUITexture));
		cercleMobilePad = default(Vector2);
		// The knob is a square a quarter of sizePad wide. sizePad 200 gives 50, offset 25 left and
		// down from the centre so the knob sits centred.
		mobilePadWidth = sizePad / 4f;
		mobilePadWidthDIV2 = mobilePadWidth / 2f;
		cercleMobilePadRayon = touchZoneHDiv2;
		mobilePadYcenter = guiCenter.y - mobilePadWidthDIV2;
		mobilePadXcenter = guiCenter.x - mobilePadWidthDIV2;
		MobilePadRect = new Rect(mobilePadXcenter, mobilePadYcenter, mobilePadWidth, mobilePadWidth);
		guiMobilePad.pixelInset = MobilePadRect;
	}

	public void ResetPad()
	{
		lastFingerId = -1;
		status = 0;
		position = Vector2.zero;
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
			MobilePadUpdate(touch.position.y, touch.position.x);
        }
		else if (lastFingerId == touch.fingerId)
		{
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				status = 2;
				MobilePadUpdate(touch.position.y, touch.position.x);
			}
			else
			{
				status = 5;
				// On release the knob returns to the centre, but position keeps the clamped value
				// from the ending touch until ResetPad.
				MobilePadRect.y = mobilePadYcenter;
				MobilePadRect.x = mobilePadXcenter;
				guiMobilePad.pixelInset = MobilePadRect;
			}
		}
		else
		{
			return;
		}
		targetPosition.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2, -1f, 1f);
		targetPosition.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2, -1f, 1f);
		position.x = targetPosition.x;
		position.y = targetPosition.y;
	}

	public void setActive(bool b)
	{
		isActive = b;
		if (!b)
		{
			ResetPad();
		}
	}

	private void MobilePadUpdate(float posY, float posX)
	{
		cercleMobilePad.x = posX - guiCenter.x;
		cercleMobilePad.y = posY - guiCenter.y;
        if (isCircle)
        {
            if (cercleMobilePad.sqrMagnitude > cercleMobilePadRayon * cercleMobilePadRayon)
            {
                // Example: a 200 by 200 zone at the origin has its centre at (100,100) and radius
                // 100. A touch at (250,100) is offset 150, which is scaled to 100, so the knob's x
                // is 75 + 100 = 175, while position.x clamps 1.5 to 1.
                cercleMobilePad = cercleMobilePad.normalized * cercleMobilePadRayon;
                MobilePadRect.x = mobilePadXcenter + cercleMobilePad.x;
                MobilePadRect.y = mobilePadYcenter + cercleMobilePad.y;
            }
            else
            {
                MobilePadRect.y = posY - mobilePadWidthDIV2;
                MobilePadRect.x = posX - mobilePadWidthDIV2;
            }
        }
        else
        {
            // Square mode clamps the finger to the inset before centring the knob on it, so the
            // knob can overhang the inset by half its width.
            posY = Mathf.Clamp(posY, guiCenter.y - touchZoneHDiv2, guiCenter.y + touchZoneHDiv2);
            posX = Mathf.Clamp(posX, guiCenter.x - touchZoneWDiv2, guiCenter.x + touchZoneWDiv2);
            MobilePadRect.y = posY - mobilePadWidthDIV2;
            MobilePadRect.x = posX - mobilePadWidthDIV2;
        }
		guiMobilePad.pixelInset = MobilePadRect;
	}
}
