/// <summary>
/// What the game is doing, kept in Config.Step.
/// </summary>
public enum StepGame
{
	Normal,
	LoadingMission,
	Win,
	MissionLost,
	LoadingFuel
}
