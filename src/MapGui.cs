using UnityEngine;

/// <summary>
/// The map button; a mission turns it off while it runs.
/// </summary>
public class MapGui : MonoBehaviour
{
	public bool isActive = true;
}
