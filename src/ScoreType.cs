/// <summary>
/// The reward a GetPrice label counts up on the race summary.
/// </summary>
public enum ScoreType
{
	Vinyl,
	RaceReward,
	PerfectShift,
	PerfectStart,
	GoldReward,
	OverAll
}
