using UnityEngine;

public static class Utils
{
	/// <summary>
	/// Dollars that an amount of stars is worth: a star is $1000.
	/// </summary>
	public static int StarToDollar(int stars)
	{
		return stars * 1000;
	}

	/// <summary>
	/// Position in Config.AllMissions of the mission with this Id, -1 when there is none.
	/// </summary>
	public static int MissionGetPosFromId(int id)
	{
		return Config.AllMissions.FindIndex(m => m.Id == id);
	}

	/// <summary>
	/// Moves current toward target by the share step of the distance left (0 stays, 1 arrives).
	/// </summary>
	public static float SmoothFollow(float current, float target, float step)
	{
		return current + (target - current) * step;
	}

	/// <summary>
	/// Squared distance: orders points like the distance does, without the square root.
	/// </summary>
	public static float DistanceFast(Vector3 a, Vector3 b)
	{
		Vector3 d = a - b;
		return d.x * d.x + d.y * d.y + d.z * d.z;
	}
}
