using UnityEngine;

/// <summary>
/// The player's car: Config.MyPlayer, with its controls under "AllControl".
/// </summary>
public class Player : MonoBehaviour
{
	public PlayerMove playerMove;

	public CarPhysics carPhysics;

	private void Awake()
	{
		playerMove = GetComponent<PlayerMove>();
		carPhysics = GetComponent<CarPhysics>();
		Config.MyPlayer = this;
		Config.AllControl = GameObject.Find("AllControl");
	}
}
