/// <summary>
/// The boss opponents a level can hold; MyBossSpecifications fills each one's details.
/// </summary>
public enum Oponent
{
	BillTiger,
	BanjyOcean,
	MimiAurelia,
	RyoYuuki,
	SamHeshers
}
