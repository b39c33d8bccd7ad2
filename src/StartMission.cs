using UnityEngine;

/// <summary>
/// A mission's start point, child of ManageMission: driving into it offers the mission.
/// </summary>
public class StartMission : MonoBehaviour
{
	// Id of the mission in Config.AllMissions.
	public int ID;

	// Number shown to the player.
	public int nbMission;

	public Transform SpawnStart;

	public Transform ReSpawn;

	public bool DisableTrafficCar;

	public GameObject[] HideObject_M;

	// Max speed during the mission; 0 keeps the car's own.
	public float Speed_M;

	// Camera angle during the mission; 0 keeps the current one.
	public float CamAngleY;

	// Called by the physics when a collider drives in.
	public void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<Player>() == Config.MyPlayer)
			GetComponentInParent<ManageMission>().PreLaunchMission(this);
	}
}
