/// <summary>
/// Mission types, kept in OneMission.Type. The values 8, 19 and 42, which WinGui also compares,
/// belong to types that the mission list does not use.
/// </summary>
public enum TypeMission
{
	TimeFirstCheck = 1,
	MaxDistOppo = 2,
	AvoidCop = 3,
	Ranking = 4,
	TimeCheck = 5,
	TimeArrest = 6,
	FollowCopter = 7,
	DestroyCar = 9,
	ObstacleCourse = 10,
	AvoidAccident = 11
}
