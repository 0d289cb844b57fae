/// <summary>
/// The sound a button plays; ClickAudio maps each value to an AudioManager effect id.
/// </summary>
public enum MyAudio
{
	CarEquip,
	CarPurchase,
	Click,
	GoRace,
	Prompt,
	Reward,
	Back
}
