using System.Linq;
using Xunit;

// The game keeps its state in statics, as Unity scripts do: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MissionListTests
{
	[Fact]
	public void SetAllMissionsFillsTheTwentyMissionsInPlayOrderOnce()
	{
		InitMissions.setAllMissions();
		InitMissions.setAllMissions();

		Assert.Equal(Enumerable.Range(1, 20), Config.AllMissions.Select(m => m.Id));
	}
}
