/*
 * Keeps race and mission state in static fields, so any script can read or write it without a
 * reference to an instance, and it survives scene loads; nothing in this class sets or resets
 * these values.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {
	
	public static int PlayerLevel;
	public static string PlayerCarName=string.Empty;
	public static string PlayerCarCategory=string.Empty;
	public static int PlayerCarScore;
	public static string EnemyCarName=string.Empty;
	public static string EnemyCarCategory=string.Empty;
	public static int EnemyCarScore;
	
	/// <summary>
	/// Starts as true, so a read before any race outcome is written reports a win.
	/// </summary>
	public static bool isWin=true;
	public static int NitroStage;
	public static int VinylReward;
	public static int RaceReward;
	
	
	public static int BossID;
	public static int CurrentOponent;
	public static string  RaceType=string.Empty;
	public static bool isRaceWon;
	
	public static int SelectedSeason;
	public static int PlayerIndex;
	public static int EnemyIndex;

	
	public static string OponentAvtar=string.Empty;
	public static string OponentType=string.Empty;
	
	public static int perfectShifts;
	public static bool isPerfectStart;
	public static int GoldReward;
	public static int OverallScore;
	public static string RaceTime;
	public static bool isBestTime;
	public static bool isGoldReward;
	public static bool isRacemenu;

}
