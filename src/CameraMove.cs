using UnityEngine;

/// <summary>
/// The follow camera's settings that the missions change: its height and its default angle.
/// </summary>
public class CameraMove : MonoBehaviour
{
	public float currentHeight;

	public float AngleDefault = 8f;
}
