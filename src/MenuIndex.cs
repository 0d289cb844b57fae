/// <summary>
/// The screen the menus are on; MenuManager.BackButton reads it to know where a back press goes.
/// </summary>
public enum MenuIndex
{
	atMainMenu,
	atRaceMenu,
	atGarageMenu,
	atCarUpgradeMenu,
	atPurchaseCarMenu,
	atCustomizeMenu,
	atQuickBoost,
	atBoostActivated,
	atNoCoins_frm_Quickboost,
	atRaceSubMenu,
	atStreetRaceMenu,
	atMostWantedMenu,
	atRankingRaceMenu,
	atPowerPreActivated,
	atGrg_frm_Cust,
	atPur_frm_Cust,
	atCust_frm_Grg,
	atSilverExch,
	atGoldExch,
	atCriminalMenu,
	atLocalStats,
	atRewardMenu,
	atUpg_frm_Race,
	atBossRaceMenu,
	atGrg_frm_BossRace,
	atGrg_frm_RaceMenu,
	atRwrd_from_QuickBoost
}
