using UnityEngine;

/// <summary>
/// Drives the player's car from the touch controls under Config.AllControl.
/// </summary>
public class PlayerMove : MonoBehaviour
{
	/// <summary>
	/// Releases every control, active or not, so none is still held when the car is moved or a
	/// dialog opens. A win passes true; every control is released either way.
	/// </summary>
	public void Reset(bool win)
	{
		foreach (GuiButton c in Config.AllControl.GetComponentsInChildren<GuiButton>(true))
			c.ResetButton();
		foreach (GuiButtonRect c in Config.AllControl.GetComponentsInChildren<GuiButtonRect>(true))
			c.ResetButton();
		foreach (GuiPad c in Config.AllControl.GetComponentsInChildren<GuiPad>(true))
			c.ResetPad();
		foreach (GuiPadHorizontale c in Config.AllControl.GetComponentsInChildren<GuiPadHorizontale>(true))
			c.ResetPad();
		foreach (GuiPadThrotle c in Config.AllControl.GetComponentsInChildren<GuiPadThrotle>(true))
			c.ResetPad();
		foreach (GuiPadVertical c in Config.AllControl.GetComponentsInChildren<GuiPadVertical>(true))
			c.ResetPad();
		foreach (GuiPadXY c in Config.AllControl.GetComponentsInChildren<GuiPadXY>(true))
			c.ResetPad();
		foreach (GuiSteerWheel c in Config.AllControl.GetComponentsInChildren<GuiSteerWheel>(true))
			c.ResetPad();
	}
}
