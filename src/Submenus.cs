/// <summary>
/// Which menu a BossRaceSubMenuBehaviour is displayed in.
/// </summary>
public enum Submenus
{
	PopUp,
	PreRaceMenu,
	ResultMenu
}
