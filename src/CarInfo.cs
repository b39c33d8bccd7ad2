using UnityEngine;

/// <summary>
/// Inspector data of a garage car. ID is its store sku and the middle of its saved keys
/// ("iap-<ID>", "color-<ID>-r").
/// </summary>
public class CarInfo : MonoBehaviour
{
	public string ID;

	public string Name;

	public Color defaultColor = new Color(1, 1, 1);

	// The painted body material.
	public Material MainTexture;

	public bool canColor = true;

	// Bar values, 0..100.
	public float Acc100;

	public float Speed100;

	public float Hand100;

	// Price in stars; 0 is a free car.
	public int StarToUnlock;

	// Unlocked TimeToUnlockDay days after the first launch.
	public bool TimeToUnlock;

	public int TimeToUnlockDay;

	// Locked until a date; the garage only shows the lock.
	public bool DateToUnlock;
}
